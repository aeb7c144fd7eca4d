/*
 * Collects sales filters on a WinForms parameter form and turns them into a grouped sales report
 * with current and previous-year figures. PrepareReport queues four queries into one dataset.
 * Three of them fill ArticlesData and are built from the same UniqueKey, GetFilter text and GROUP
 * BY shape; the fourth lists units of measure. After the data is selected, units are converted
 * when detail is off, UpdateGroupRowFields computes the percentages, and the chosen filters are
 * written into the report header. The visibility combo box decides which shops, tills, operators,
 * groups and price levels the lists offer, and the scheduler interface members forward to the
 * inherited report methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using DevExpress.XtraReports.UI;
using QUAVORIX.DbHelper;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin;
using QUAVORIX.SharedData.DbData;

namespace Report.GroupAnalisys.ProfitCenter
{
    /// <summary>
    /// Parameter form for the group analysis report. It builds three SQL queries that share the
    /// ArticlesData table and the UniqueKey column, then computes the percentage columns in memory
    /// before the report is shown.
    /// </summary>
    public class GroupAnalisysForm : ReportParameterForm, IScheduledReport
    {
        #region Fields

        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private IContainer components = null;
        private Label lblTimeTo;
        private Label lblTimeFrom;
        /// <summary>
        /// GetFilter reads DbValue through Convert.ToInt32 as whole minutes after midnight. The
        /// designer DefaultValue of 1439 is the last minute of the day.
        /// </summary>
        private DbTimeEdit edTimeTo;
        /// <summary>
        /// Start of the time window, read as minutes like edTimeTo. The header prints it through
        /// its Time property in the short time pattern.
        /// </summary>
        private DbTimeEdit edTimeFrom;
        private GroupControl gbPricelevels;
        private DbCheckedListBox clbPricelevels;
        private GroupControl gbShops;
        private DbCheckedListBox clbShops;
        private GroupControl gbTills;
        private DbCheckedListBox clbTills;
        private GroupControl gbOperators;
        private DbCheckedListBox clbOperators;
        private GroupControl gbGroups;
        private DbCheckedListBox clbGroups;
        private GroupControl gbArticleGroup;
        /// <summary>
        /// The four group buttons share radio group index 1. The checked one picks the article
        /// group column joined by all three ArticlesData queries and the letter in the Group by
        /// label.
        /// </summary>
        private DbCheckEdit rbGroupA;
        private DbCheckEdit rbGroupB;
        private DbCheckEdit rbGroupC;
        private DbCheckEdit rbGroupD;
        private Label lblParametersSet;
        private Label lblDateTo;
        private Label lblDateFrom;
        /// <summary>
        /// Checked by default, so articles of every type are reported unless the user clears it.
        /// Its state is also printed in the header.
        /// </summary>
        private DbCheckEdit chkNoTurnover;
        private DbReportParameterSaver dbReportParameterSaver;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private GroupControl gbProfitCenters;
        /// <summary>
        /// Filters on the line's profit center, or the transaction's when the line has none. This
        /// is the same expression that UniqueKey and the pc join use.
        /// </summary>
        private DbCheckedListBox clbProfitCenters;
        /// <summary>
        /// Checked by default. It changes UniqueKey, the select list, GROUP BY, ORDER BY and the
        /// visibility of the profit center bands, and all of these must stay in step.
        /// </summary>
        private DbCheckEdit chkGroupByProfitCenter;
        /// <summary>
        /// Unchecked by default. While it is unchecked, rows are converted to default units after
        /// selection and the UOM cells are removed from every report table.
        /// </summary>
        private DbCheckEdit chkUOMDetail;
        /// <summary>
        /// Its value feeds the shop macro in GetFilter and the visibility label; when it holds
        /// DBNull, the operator's criteria are used instead. Changing it refills the filter lists.
        /// </summary>
        private DbSearchComboBox cbVisibilityCriteria;
        private Label lblVisibilityCriteria;
        /// <summary>
        /// When checked, the base query reads only the selected dates and the previous-year query
        /// returns no rows, so no previous-year amount is summed.
        /// </summary>
        private DbCheckEdit chkShowOnlyDataSelectedPeriod;
        private GroupControl gpActivities;
        /// <summary>
        /// Filters on the activity of the article line, or of the transaction when the line has
        /// none, which matches the activity part of UniqueKey.
        /// </summary>
        private DbCheckedListBox clbActivities;
        /// <summary>
        /// Checked by default. It adds the activity to UniqueKey, the select list, GROUP BY and the
        /// front of ORDER BY, and it shows the activity bands. Percentage totals are still bucketed
        /// by profit center only.
        /// </summary>
        private DbCheckEdit chkGroupByProfitActivity;

        #endregion


        #region Properties

        /// <summary>
        /// Returns the form type itself.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(GroupAnalisysForm); }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Only builds the controls. Default dates and list contents are set later by the Load,
        /// Shown and visibility handlers.
        /// </summary>
        public GroupAnalisysForm()
        {
            InitializeComponent();		
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Shops, tills and the visibility combo box are registered as the filters that drive
            // the currency choice.
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }


        #endregion


        #region Events

        /// <summary>
        /// Refills the activity list with descriptions in the report language, in place of the
        /// fixed language id used by the designer query.
        /// </summary>
        private void GroupAnalisysForm_Load(object sender, EventArgs e)
        {
            // Both dates are reset to today on each load, replacing the designer dates, so the
            // default range is a single day.
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;

            // The description falls back to the activity's own text when no translation exists for
            // the report language. The language id is written into the SQL text as a number.
            string query = "SELECT a.id,CAST(a.code AS VARCHAR(30))||' '||COALESCE(la.description, a.description) description " +
                "FROM profit_activities a " +
                    "LEFT JOIN profit_lan_activities la " +
                        "ON la.parent_id = a.id AND la.field_name = 'DESCRIPTION' " +
                        $"AND la.language_id = {Trl.LanguageCodeToHash(this.ReportLanguage)} " +
                "ORDER BY a.code";
            // The whole query goes into a one-element array, replacing the designer's list of
            // lines, and FillListBox runs it right away.
            clbActivities.ListFillSql = new string[] { query };
            clbActivities.FillListBox();
        }

        #endregion

        #region Create query string

        /// <summary>
        /// Composite key that ties together the rows of the base, current and previous-year
        /// queries. All three queries must build it from the same expression, or their rows will
        /// not line up. With both grouping boxes checked, profit center 3, activity 0 (none), group
        /// 12, article 450 and no unit of measure give "3_0_12_450_0". With grouping off, the
        /// profit center and activity parts are left out, so sales from different centers fall
        /// under one key.
        /// </summary>
        string UniqueKey
		{
			get
			{
                // Each id is cast to VARCHAR(30) and joined with '_'. The COALESCE to 0 is needed
                // because concatenating a NULL in SQL makes the whole key NULL. a.id needs no
                // COALESCE because articles is inner-joined.
                return
                    (chkGroupByProfitCenter.Checked ? "CAST(COALESCE(ta.profit_center_id, t.profit_center_id, 0) AS VARCHAR(30)) ||'_'|| " : "") +
                    (chkGroupByProfitActivity.Checked ? "CAST(COALESCE(ta.profit_center_activity_id, t.profit_center_activity_id, 0) AS VARCHAR(30)) ||'_'|| " : "") +
                    "CAST(COALESCE(g.id, 0) AS VARCHAR(30)) ||'_'|| CAST(a.id AS VARCHAR(30)) ||'_'|| " +
                        "CAST(COALESCE(uom.id, 0) AS VARCHAR(30))";
            }
		}

        /// <summary>
        /// Select-list fragment shared by the base and current-year queries. With grouping off it
        /// still emits the three column names as NULL, so both queries return the same columns in
        /// the same order. The trailing comma and space join it to the next fragment.
        /// </summary>
        string ProfitActivityFields
        {
            get
            {
                string strProfitActivityFields;

                if (chkGroupByProfitActivity.Checked)
                {
                    // pa is the profit_activities alias joined in the base and current queries.
                    // The previous-year query does not join it and does not use this fragment.
                    strProfitActivityFields = @"pa.id ProfitActivityID, pa.code ProfitActivityCode, pa.description ProfitActivityDescr, ";
                }
                else
                {
                    strProfitActivityFields = @"NULL ProfitActivityID, NULL ProfitActivityCode, NULL ProfitActivityDescr, ";
                }
                return strProfitActivityFields;
            }
        }

        /// <summary>
        /// Same pattern as ProfitActivityFields, for the profit center columns. The NULL ID emitted
        /// with grouping off reaches UpdateGroupRowFields as the profit center of every row.
        /// </summary>
        string ProfitCenterFields
        {
            get
            {
                string strProfitCenterFields;

                if (chkGroupByProfitCenter.Checked)
                {
                    // pc is the profit_centers alias, joined on the same COALESCE of line and
                    // transaction ids that the key uses.
                    strProfitCenterFields = @"pc.id ProfitCenterID, pc.code ProfitCenterCode, pc.description ProfitCenterDesc, ";
                }
                else
                {
                    strProfitCenterFields = @"NULL ProfitCenterID, NULL ProfitCenterCode, NULL ProfitCenterDesc, ";
                }
                return strProfitCenterFields;
            }
        }
        
		/// <summary>
		/// Each of the three ArticlesData queries calls this once, so all three filter identically.
		/// The text starts with " WHERE" and is appended straight after the groups join condition.
		/// </summary>
		string GetFilter()
		{
			// Shared WHERE clause for all three queries. Deleted transactions, deleted rows, rows
			// with a causal operator, and causals with in_statistics = 0 are excluded; a missing
			// causal counts as 1. An empty selection in a list adds no condition for that list.
			// The "!!ShopsFilter" macro and the visibility macro are expanded later by the shared
			// helpers.
			string filterString =
				@" WHERE t.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL AND COALESCE(tcau.in_statistics,1) = 1 !!ShopsFilter " +	
                    VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) + 
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) + 
				SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) + 
				SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("COALESCE(ta.profit_center_id, t.profit_center_id)", clbProfitCenters.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("COALESCE(ta.profit_center_activity_id, t.profit_center_activity_id)", clbActivities.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("g.id", clbGroups.GetSelectedItemsIDs()) +
				SqlHelper.GetIdListSqlFilter("COALESCE(ta.pricelevel_id, t.pricelevel_id)", clbPricelevels.GetSelectedItemsIDs()) +		
				" AND ta.delete_operator_id IS NULL ";

			// Times are minutes after midnight, from 0 to 1439 (23:59).
			int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
			int timeTo = Convert.ToInt32(edTimeTo.DbValue);
			// A "to" time greater than the "from" time is an inclusive range within one day. For
			// example, 480 and 1080 keep 08:00 to 18:00.
			if (timeTo > timeFrom)
			{
				filterString += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", timeFrom, timeTo);
			}
			else
			{
				// Otherwise the interval wraps past midnight. For example, from 1320 to 120 keeps
				// minutes >= 1320 or <= 120, which is 22:00 to 02:00. With both times at 0, every
				// minute passes.
				if (timeFrom >= 0)
				{
					filterString += "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom.ToString() + " ";
				}
				if (timeTo <= 1439) //23:59
				{
					// This clause closes the bracket opened by the >= clause above, so the OR
					// stays inside it and leaves the other conditions in force.
					filterString += "OR DATE_MINUTES(t.trans_date)<=" + timeTo.ToString() + ")";
				}
			}

			// With the box unchecked, only articles with article_type = 1 are reported.
			if (!chkNoTurnover.Checked)
			{
				filterString += "AND a.article_type = 1 ";
			}

			// The returned text ends on a complete condition, and each caller appends its date
			// range starting with AND.
			return filterString;
		}

        /// <summary>
        /// Builds rows that give every key a place in ArticlesData, with group, article, unit and
        /// profit descriptions and all figures at 0. Its date range covers both periods, so a key
        /// with sales only in the previous year still gets a row with descriptions.
        /// </summary>
        string CreateArticlesBaseQuery()
        {
			//seleziona tutti gli articoli accoppiati alle date selez. incluso dell'anno precedente alle stesse date e i relativi gruppi
			string query =
				"SELECT DISTINCT " + 
					UniqueKey + " UniqueKey, " +
					"g.code GroupCode, " +
					"g.description GroupDesc, " +
					"a.code ArticleCode, " +
					"a.description ArticleDesc, " +
					"0 SoldAmount, " +
					"0 SoldPieces, " +
					"0 DiscountedAmount, " +
					"0 DiscountedAmountPercent, " +
					"0 TotalAmountPercent, " +
                    "ta.uom_id UOMId, " +
                    "uom.display_description UOMDisplayDescription, " +
                    ProfitCenterFields +
                    ProfitActivityFields +
					"0 GroupAmountPercent, " +
					"0 PrevSoldAmount, " +
					"0 DiffGroupAmountPercent, " +
					"0 DiffTotalAmountPercent " +
				"FROM trans_articles ta " +
                    "LEFT JOIN uom_units uom " +
                        "ON ta.uom_id = uom.id " +
                    "INNER JOIN transactions t " +
					    "ON ta.transaction_id = t.id " +
				    "INNER JOIN shops " +
					    "ON shops.id = t.shop_id " +
                    @"LEFT JOIN profit_centers pc " +
                        "ON pc.id = COALESCE(ta.profit_center_id, t.profit_center_id) " +
                    @"LEFT JOIN profit_activities pa " +
                        "ON pa.id = COALESCE(ta.profit_center_activity_id, t.profit_center_activity_id) " +
					"LEFT JOIN transaction_causals tcau " +
						"on tcau.id = t.transaction_causal_id " +
                    "INNER JOIN articles a " +
                        "ON a.id = ta.article_id " +
				    "LEFT JOIN groups g " +
					    "on g.id = a.group_";

			// The radio buttons choose which article group column (group_a_id to group_d_id) the
			// groups join uses. D is the fallback when none of A to C is checked.
			if (this.rbGroupA.Checked) { query += "a_id"; }
			else if (this.rbGroupB.Checked) { query += "b_id"; }
			else if (this.rbGroupC.Checked) { query += "c_id"; }
			else { query += "d_id"; }

			// GetFilter's text begins with a space and WHERE, which separates it from the group
			// column name just appended.
			query += GetFilter();

			// With the comparison enabled, the date condition is an OR of two ranges in brackets.
			// The bracket keeps the OR from escaping the filters in GetFilter.
			query += "AND (t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DateTime) + " AND " + SqlHelper.ToChar(edDateTo.DateTime);
			if (!chkShowOnlyDataSelectedPeriod.Checked)
			{
                // AddYears(-1) maps 29 February to 28 February, so a leap-day boundary moves by
                // one day in the previous year.
                query += " OR t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DateTime.AddYears(-1)) + " AND " + SqlHelper.ToChar(edDateTo.DateTime.AddYears(-1)) + ")";
            }
			else
			{
                // Closes the bracket opened before the selected range when no previous-year range
                // is added.
                query += ")";
            }

            // The GROUP BY must list every non-aggregated column of the select list. The profit
            // center and activity columns are added only when their fields are real columns rather
            // than NULL.
            query +=
                " GROUP BY " + UniqueKey + (chkGroupByProfitCenter.Checked ? ", pc.id, pc.code, pc.description" : "") +
                    (chkGroupByProfitActivity.Checked ? ", pa.id, pa.code, pa.description" : "") +
                    ", g.code, g.description, a.code, a.description, ta.UOM_id, uom.display_description " +
                "ORDER BY " + (chkGroupByProfitActivity.Checked ? "pa.code, " : "") + (chkGroupByProfitCenter.Checked ? "pc.code, " : "") + "g.code, a.code";

			// This query has no €[...] amount markers and, unlike the other two ArticlesData
			// queries, is not passed through ApplyChangeRatio.
			return query;
		}

        /// <summary>
        /// Returns the current-period sums with the same columns, in the same order, as the base
        /// query. The percent columns are left NULL for UpdateGroupRowFields to fill, and
        /// PrevSoldAmount is left NULL.
        /// </summary>
        string CreateArticlesCurrQuery()
        {
			// Amounts are wrapped in €[...] markers, and the query is handed to ApplyChangeRatio
			// at the end. DiscountedAmount negates both discount columns and counts a missing one
			// as 0, so a discount of -10 and a promotion discount of -5 add 15.
			string query =
				"SELECT " +
					UniqueKey + " UniqueKey, " +
					"g.code GroupCode, " +
					"g.description GroupDesc, " +
					"a.code ArticleCode, " +
					"a.description ArticleDesc, " +
					"SUM(€[ta.price]) SoldAmount, " +
					"SUM(CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) SoldPieces, " +
					"SUM(€[COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0)]) DiscountedAmount, " +
					"NULL DiscountedAmountPercent, " +
					"NULL TotalAmountPercent, " +
                    "ta.uom_id UOMId, " +
                    "uom.display_description UOMDisplayDescription, " +
                    ProfitCenterFields +
                    ProfitActivityFields +
					"NULL GroupAmountPercent, " +
					"NULL PrevSoldAmount, " +
					"NULL DiffGroupAmountPercent, " +
					"NULL DiffTotalAmountPercent " +
                "FROM trans_articles ta " +
                    "LEFT JOIN uom_units uom " +
                        "ON ta.uom_id = uom.id " +
                    "INNER JOIN transactions t " +
                        "ON ta.transaction_id = t.id " +
                    "INNER JOIN shops " +
                        "ON shops.id = t.shop_id " +
                @"LEFT JOIN profit_centers pc " +
                    "ON pc.id = COALESCE(ta.profit_center_id, t.profit_center_id) " +
                @"LEFT JOIN profit_activities pa " +
                    "ON pa.id = COALESCE(ta.profit_center_activity_id, t.profit_center_activity_id) " +
                "LEFT JOIN transaction_causals tcau " +
                    "on tcau.id = t.transaction_causal_id " +
                "INNER JOIN articles a " +
                    "ON a.id = ta.article_id " +
                "LEFT JOIN groups g " +
                    "on g.id = a.group_";

			// Must pick the same group column as the base and previous-year queries, since g.id is
			// part of UniqueKey.
			if (this.rbGroupA.Checked) { query += "a_id"; }
			else if (this.rbGroupB.Checked) { query += "b_id"; }
			else if (this.rbGroupC.Checked) { query += "c_id"; }
			else { query += "d_id"; }

			// The measure unit type decides SoldPieces. Type 1 adds qty_weight; any other type
			// adds only its sign, so each line counts as +1 or -1 piece.
			query += " INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) ";

			// The filter follows the measure_units join, so the WHERE clause comes after the last
			// join.
			query += GetFilter();

			// Current-year amounts use only the selected period. The zero rows from the base query
			// supply the keys that appear only in the previous year.
			query += "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DateTime) + " AND " + SqlHelper.ToChar(edDateTo.DateTime);

			// The GROUP BY matches the base query's, so each key yields one current-year row.
			query +=
				" GROUP BY " + UniqueKey + (chkGroupByProfitCenter.Checked ? ", pc.id, pc.code, pc.description" : "") +
                    (chkGroupByProfitActivity.Checked ? ", pa.id, pa.code, pa.description" : "") +
                    ", g.code, g.description, a.code, a.description, ta.UOM_id, uom.display_description " +
                "ORDER BY " + (chkGroupByProfitActivity.Checked ? "pa.code, " : "") + (chkGroupByProfitCenter.Checked ? "pc.code, " : "") + "g.code, a.code";

			// The finished query, markers included, goes through ApplyChangeRatio with the
			// transactions alias t before it is queued.
			return ApplyChangeRatio(query, "t");
		}

        string CreateArticlesPrevQuery()
        {
            // Returns only the key and the previous-year amount. This is why the key's profit
            // center and activity parts read from ta and t, and not from the pc or pa joins.
            string query =
				"SELECT " + 
					UniqueKey + " UniqueKey, " +
					"SUM(€[ta.price]) PrevSoldAmount " +
				"FROM trans_articles ta " +
                    "LEFT JOIN uom_units uom " +
                        "ON ta.uom_id = uom.id " +
                    "INNER JOIN transactions t " +
					    "ON ta.transaction_id = t.id " +
				    "INNER JOIN shops " +
					    "ON shops.id = t.shop_id " +
                @"LEFT JOIN profit_centers pc " +
                    "ON pc.id = COALESCE(ta.profit_center_id, t.profit_center_id) " +
					"LEFT JOIN transaction_causals tcau " +
						"ON tcau.id = t.transaction_causal_id " +
                    "INNER JOIN articles a " +
                        "ON a.id = ta.article_id " +
				    "LEFT JOIN groups g " +
					    "on g.id = a.group_";

			// Same group column choice as the other two queries; a different one would give keys
			// that match no base row.
			if (this.rbGroupA.Checked) { query += "a_id"; }
			else if (this.rbGroupB.Checked) { query += "b_id"; }
			else if (this.rbGroupC.Checked) { query += "c_id"; }
			else { query += "d_id"; }

			query += GetFilter();
			// With only the selected period shown, no previous-year amount is read.
			if (!chkShowOnlyDataSelectedPeriod.Checked)
			{
				query += "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DateTime.AddYears(-1)) + " AND " + SqlHelper.ToChar(edDateTo.DateTime.AddYears(-1));
			}
			else
			{
				// A condition that is never true keeps the query valid but returns no rows. Every
				// row's previous-year shares then stay 0, so each difference is minus the current
				// share: a current group share of 25 gives -25.
				query += "AND 1 = 0 ";
			}
            // Only the key is grouped, because the select list holds nothing else besides the sum.
            query +=
					" GROUP BY " + UniqueKey;

			return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Lists every unit with its group and factor for UOMUnitsData. Within each uom_group_id,
        /// rows with the higher is_default come first.
        /// </summary>
        string CreateUOMQuery()
        {
            return "SELECT id Id, uom_group_id UOMGroupId, factor Factor, description Description, display_description DisplayDescription, is_default IsDefault " +
                "FROM uom_units ORDER BY uom_group_id, is_default DESC";
        }

        #endregion

        #region Report generation

        /// <summary>
        /// Fills ArticlesData, converts to the default units of measure unless detail is requested,
        /// computes the percentages, and then shapes the layout. Returns false when data selection
        /// or conversion fails.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            GroupAnalisysDataset dsAnalisi = new GroupAnalisysDataset();
            GroupAnalisysReport rep = new GroupAnalisysReport();

            // data and report are assigned before any early return, so both out parameters hold
            // the new objects even when false is returned.
            data = dsAnalisi;
            report = rep;

            cbCustomReports.LoadReportState(report);
            RegisterCurrencyLabel(rep.xrlCurrency, true);
			ReportQueries queries = new ReportQueries();
			// All three queries fill ArticlesData: the zero base rows first, then the current
			// amounts, then the previous amounts.
			queries.Add(dsAnalisi, "ArticlesData", CreateArticlesBaseQuery());
			queries.Add(dsAnalisi, "ArticlesData", CreateArticlesCurrQuery());
			queries.Add(dsAnalisi, "ArticlesData", CreateArticlesPrevQuery());

            // data is the same dataset as dsAnalisi, so the units table sits beside ArticlesData
            // for the conversion step.
            queries.Add(data, "UOMUnitsData", CreateUOMQuery());
            // SelectDataTables runs every queued query. On false, nothing is computed and
            // btnStart_Click does not execute the report.
            if (!SelectDataTables(queries))
			{
				return false;
			}

			// Conversion must run before UpdateGroupRowFields, so that totals and percentages are
			// taken on the converted rows.
			if (!chkUOMDetail.Checked)
			{
				// A failed conversion returns false before any percentage is computed.
				if (!dsAnalisi.ConvertAllInDefaultUOMs()) return false;
			}

            this.UpdateGroupRowFields(dsAnalisi.Tables["ArticlesData"]);

            // Writes the filter labels and band visibility onto the report. It reads the form's
            // controls, not the data.
            this.SetReportLayoutVariables(rep);

			// Without unit-of-measure detail, the UOM cell is removed from every table row. This
			// keeps header, detail and footer columns aligned.
			if (!chkUOMDetail.Checked)
			{ 
				rep.xrTableArticlesHeader.Rows[0].Cells.Remove(rep.xrtcUOMHeader);
				rep.xrTableArticlesDetail.Rows[0].Cells.Remove(rep.xrtcUOMDetail);
                rep.xrTableArticlesFooter.Rows[0].Cells.Remove(rep.xrtcUOMGroupFooter);
                rep.xrTableProfitCentersFooter.Rows[0].Cells.Remove(rep.xrtcUOMProfitCenter);
                rep.xrTableReportFooter.Rows[0].Cells.Remove(rep.xrtcUOMReportFooter);
			}

            return true;
        }

        /// <summary>
        /// Two passes over the rows. The first builds totals, which the second needs for the
        /// percentages. Totals are kept per profit center and per group code inside it. A NULL
        /// ProfitCenterID, which is what the query returns when grouping by profit center is off,
        /// gives one bucket for the whole report.
        /// </summary>
        void UpdateGroupRowFields(DataTable groupsTable)
        {
            // For each profit center, holds the running sum of current amounts per group code. The
            // inner dictionary is created the first time a center is met.
            Dictionary<int, Dictionary<string, decimal>> profitCenterGroupSoldAmounts = new Dictionary<int, Dictionary<string, decimal>>();
            // Same structure as the dictionary above, for previous-year amounts.
            Dictionary<int, Dictionary<string, decimal>> profitCenterGroupPrevSoldAmounts = new Dictionary<int, Dictionary<string, decimal>>();
            // Current total per profit center, used as the denominator of TotalAmountPercent.
            // Buckets are keyed by profit center only, so with activity grouping on, the
            // activities of one center share these totals.
            Dictionary<int, decimal> soldAmounts = new Dictionary<int, decimal>();
            // Previous-year total per profit center, used only for the total-share difference.
            Dictionary<int, decimal> soldPrevAmounts = new Dictionary<int, decimal>();

            //Primo ciclo:
			//calcolo il totale venduto diviso per centro di profitto e gruppo
			//calcolo il totale venduto diviso per centro di profitto
			//calcolo lo sconto percentuale
			foreach (DataRow row in groupsTable.Rows)
            {
                string group;
                // Rows without a group code are collected under the empty key and get a translated
                // description. The second pass repeats this so it looks up the same key.
                if ((row["GroupCode"] == null) || (row["GroupCode"].ToString() == ""))
                {
                    row["GroupDesc"] = TranslateReport("Group not assigned");
                    group = string.Empty;
                }
                else
                {
                    group = row["GroupCode"].ToString();
                }
                // All three amounts are read through ObjectToDecimal, because the current-year
                // rows carry NULL in PrevSoldAmount.
                decimal amount = ObjectToDecimal(row["SoldAmount"]);
                decimal amountPrev = ObjectToDecimal(row["PrevSoldAmount"]);
                decimal discountedAmount = ObjectToDecimal(row["DiscountedAmount"]);
                int profitCenterId = SafeConvert.ToInt32(row["ProfitCenterID"]);

                Dictionary<string, decimal> groupSoldAmounts;
                // When the center appears for the first time, its inner dictionary is created with
                // this group at zero; otherwise the group is added only if it is new. Either way,
                // the += below finds the key.
                if (!profitCenterGroupSoldAmounts.ContainsKey(profitCenterId))
                {
                    groupSoldAmounts = new Dictionary<string, decimal>();
                    groupSoldAmounts.Add(group, decimal.Zero);
                    profitCenterGroupSoldAmounts.Add(profitCenterId, groupSoldAmounts);
                }
                else
                {
                    groupSoldAmounts = profitCenterGroupSoldAmounts[profitCenterId];
                    if (!groupSoldAmounts.ContainsKey(group))
                    {
                        groupSoldAmounts.Add(group, decimal.Zero);
                    }
                }
                groupSoldAmounts[group] += amount;

                Dictionary<string, decimal> groupPrevSoldAmounts;
                if (!profitCenterGroupPrevSoldAmounts.ContainsKey(profitCenterId))
                {
                    groupPrevSoldAmounts = new Dictionary<string, decimal>();
                    groupPrevSoldAmounts.Add(group, decimal.Zero);
                    profitCenterGroupPrevSoldAmounts.Add(profitCenterId, groupPrevSoldAmounts);
                }
                else
                {
                    groupPrevSoldAmounts = profitCenterGroupPrevSoldAmounts[profitCenterId];
                    if (!groupPrevSoldAmounts.ContainsKey(group))
                    {
                        groupPrevSoldAmounts.Add(group, decimal.Zero);
                    }
                }
                groupPrevSoldAmounts[group] += amountPrev;

                if (!soldAmounts.ContainsKey(profitCenterId))
                {
                    soldAmounts.Add(profitCenterId, decimal.Zero);
                }
                // Every row adds to its center's total, including the zero-amount base rows.
                soldAmounts[profitCenterId] += amount;

                if (!soldPrevAmounts.ContainsKey(profitCenterId))
                {
                    soldPrevAmounts.Add(profitCenterId, decimal.Zero);
                }
                soldPrevAmounts[profitCenterId] += amountPrev;

                // Discount percent is set only for a nonzero amount. For example, a discount of 15
                // on 300 gives 5.
                if (amount != 0)
                {
                    decimal discotedPercent = (discountedAmount == 0) ? 0 : discountedAmount * 100 / amount;
                    // Rows whose amount is 0 skip this assignment and keep the value their query
                    // set.
                    row["DiscountedAmountPercent"] = discotedPercent;
                }
            }

            //Secondo ciclo:
			//calcolo la percentuale di gruppo
			//calcolo il totale percentuale
			//calcolo il totale percentuale dell'anno prima
			//calcolo la differenza fra il percentuale di gruppo ed il percentuale di gruppo di anno fa
			//calcolo la differenza fra il totale percentuale ed il percentuale totale di anno fa
			foreach (DataRow row in groupsTable.Rows)
            {
                // This second loop needs the totals the first loop finished, since a row's share
                // depends on its group's full sum.
                int profitCenterId = SafeConvert.ToInt32(row["ProfitCenterID"]);
                string group;
                if ((row["GroupCode"] == null) || (row["GroupCode"].ToString() == ""))
                {
                    row["GroupDesc"] = TranslateReport("Group not assigned");
                    group = string.Empty;
                }
                else
                {
                    group = row["GroupCode"].ToString();
                }
                decimal amount;
                decimal amountPer;
                decimal amountPrev;
                decimal amountPerPrev;

                amount = ObjectToDecimal(row["SoldAmount"]);
                amountPer = new decimal(0);
                // The first pass has already added a key for every profit center and group met
                // here, so these lookups always find one.
                Dictionary<string, decimal> groupSoldAmounts = profitCenterGroupSoldAmounts[profitCenterId];
                // The zero check avoids decimal division by zero, which throws. When the group
                // total is 0, GroupAmountPercent keeps its query value and amountPer stays 0 for
                // the difference.
                if (groupSoldAmounts[group] != 0)
                {
                    // Share of the row within its group. For example, 50 out of a group total of
                    // 200 gives 25.
                    amountPer = amount * 100 / groupSoldAmounts[group];
                    row["GroupAmountPercent"] = amountPer;
                }

                amountPrev = ObjectToDecimal(row["PrevSoldAmount"]);
                amountPerPrev = 0;
                Dictionary<string, decimal> groupPrevSoldAmounts = profitCenterGroupPrevSoldAmounts[profitCenterId];
                // The previous-year group share lives only in this local and is used for the
                // difference; no column stores it.
                if (groupPrevSoldAmounts[group] != 0)
                {
                    amountPerPrev = amountPrev * 100 / groupPrevSoldAmounts[group];
                }

                decimal amountTot;
                amountTot = new decimal(0);
                // With profit center grouping on, this is the share of the center's total, so 50
                // out of 500 gives 10.
                if (soldAmounts[profitCenterId] != 0)
                {
                    // Share of the row within its profit center total, in percent.
                    amountTot = amount * 100 / soldAmounts[profitCenterId];
                    row["TotalAmountPercent"] = amountTot;
                }

                decimal amountTotPrev;
                amountTotPrev = new decimal(0);
                if (soldPrevAmounts[profitCenterId] != 0)
                {
                    amountTotPrev = amountPrev * 100 / soldPrevAmounts[profitCenterId];
                }

                // Both differences are previous-year percent minus current percent. For example,
                // 30 last year against 25 now gives 5. A zero total leaves that side at 0.
                row["DiffGroupAmountPercent"] = (amountPerPrev - amountPer);
                row["DiffTotalAmountPercent"] = (amountTotPrev - amountTot);
            }
        }

        /// <summary>
        /// Reads the control values as they are when PrepareReport calls it, right after the data
        /// has been computed.
        /// </summary>
        private void SetReportLayoutVariables(GroupAnalisysReport report)
        {
            // Header labels echo every chosen filter. An empty selection is printed as the
            // translated "All".
            if (ReportLogo != null) { report.xpbLogo.Image = ReportLogo; }

            // The operator's code and description come from Globals.Operator.
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// GetCodesFromIDs receives the table name and the checked ids; each filter label below
			// follows the same pattern.
			string shopList = ReportParameterForm.GetCodesFromIDs("shops", this.clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlShops.Text = TranslateReport("Shops: {0}", shopList);

			string tillList = ReportParameterForm.GetCodesFromIDs("tills", this.clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlTills.Text = TranslateReport("Tills: {0}", tillList);

            string operators = ReportParameterForm.GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = TranslateReport("Operators: {0}", operators);
			
			string pricelevelList = ReportParameterForm.GetCodesFromIDs("pricelevels", this.clbPricelevels.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlPricelevels.Text = TranslateReport("Pricelevels: {0}", pricelevelList);

            string profitCenters = ReportParameterForm.GetCodesFromIDs("profit_centers", this.clbProfitCenters.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlProfitCenters.Text = TranslateReport("Profit centers: {0}", profitCenters);

            string profitActivityies = ReportParameterForm.GetCodesFromIDs("profit_activities", this.clbActivities.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlActivities.Text = TranslateReport("Profit activities: {0}", profitActivityies);

            // Dates use the short date pattern "d" and times the short time pattern "t" of the
            // current culture.
            report.xrlDateRange.Text = TranslateReport("Date range: {0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
			report.xrlTimeFrame.Text = TranslateReport("Time frame: {0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));

			string groupList = ReportParameterForm.GetCodesFromIDs("groups", this.clbGroups.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlGroups.Text = TranslateReport("Groups: {0}", groupList);

            // The first label shows the criteria chosen on the form; the second shows the
            // operator's own criteria.
            DbDataRecord visibilityData = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteria.Text = TranslateReport("Visibility: {0} {1}", visibilityData["code"].ToString(), visibilityData["description"].ToString());

            DbDataRecord operatorVisibilityData = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorVisibilityData["code"].ToString(), operatorVisibilityData["description"].ToString());

            report.xrlIncludeNoTurnoverArticles.Text = TranslateReport("Include no turnover articles: {0}", TranslateReport(chkNoTurnover.Checked ? "Yes" : "No"));
            report.xrlGroupByProfitCenters.Text = TranslateReport("Group by profit centers: {0}", 
                TranslateReport(chkGroupByProfitCenter.Checked ? "Yes" : "No"));
            report.xrlGroupByProfitActivities.Text = TranslateReport("Group by profit activities: {0}",
                TranslateReport(chkGroupByProfitActivity.Checked ? "Yes" : "No"));
            report.xrlUOMDetails.Text = TranslateReport("Show unit of measure: {0}", 
                TranslateReport(chkUOMDetail.Checked ? "Yes" : "No"));
            report.xrlShowOnlyDataOfTheSelectedPeriod.Text =
                TranslateReport("Show only data of the selected period: {0}", TranslateReport(chkShowOnlyDataSelectedPeriod.Checked ? "Yes" : "No"));
            // Stays empty if no group radio button is checked, even though the queries then use
            // group D.
            string strGroupBy = "";
			if (rbGroupA.Checked) { strGroupBy = "A"; } else if (rbGroupB.Checked) { strGroupBy = "B"; }
					else if (rbGroupC.Checked) { strGroupBy = "C"; } else if (rbGroupD.Checked) { strGroupBy = "D"; }
			report.xrlGroupBy.Text = TranslateReport("Group by: group {0}", strGroupBy);

            // Group bands are shown only when the matching grouping is checked, because the ID
            // columns are NULL otherwise.
            report.ghProfitCenters.Visible = chkGroupByProfitCenter.Checked;
            report.gfProfitCenters.Visible = chkGroupByProfitCenter.Checked;

            report.ghProfitActivities.Visible = chkGroupByProfitActivity.Checked;
            report.gfProfitActivities.Visible = chkGroupByProfitActivity.Checked;
        }
        #endregion

        /// <summary>
        /// ExecuteReport runs only when PrepareReport succeeds; a false result ends the click
        /// without output.
        /// </summary>
        void btnStart_Click(object sender, System.EventArgs e)
		{
			XtraReport rep; DataSet data;
			if (PrepareReport(out rep, out data))
			{
				ExecuteReport(rep, data, true, null, true);
			}
		}

        /// <summary>
        /// Setting the value raises EditValueChanged, which fills the lists for the operator's
        /// criteria.
        /// </summary>
        private void GroupAnalisysForm_Shown(object sender, EventArgs e)
        {
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// Macros are switched to the chosen criteria only while the lists are refilled. They are
        /// then set back to the operator's criteria, so code that runs later sees the operator's
        /// visibility. Keep this order.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

            // Operators, shops, tills and groups carry visibility or shop macros in their list
            // SQL. Price levels are refilled as well, with ReadOnlyPricelevelIDs passed to the
            // macro refresh. The profit center and activity lists are not refilled here.
            clbOperators.FillListBox();
            clbShops.FillListBox();
            clbTills.FillListBox();
            clbGroups.FillListBox();
            clbPricelevels.FillListBox();

            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// Returns id of visibility criteria selected
        /// If no visibility criteria selected, use visibility criteria of current operator
        /// </summary>
        /// <returns></returns>
        private int GetVisibilityCriteriaId()
        {
            // Uses the operator's criteria when the combo box holds DBNull.
            int result = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            // A selected value replaces the operator's default. GetFilter, the visibility label
            // and the list refresh all call this method, so they use the same id.
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                result = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Standard dispose pattern: components are released only when disposing is true, and
            // the base form always runs its own disposal.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTimeTo = new System.Windows.Forms.Label();
            this.lblTimeFrom = new System.Windows.Forms.Label();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.gbPricelevels = new DevExpress.XtraEditors.GroupControl();
            this.clbPricelevels = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbGroups = new DevExpress.XtraEditors.GroupControl();
            this.clbGroups = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbArticleGroup = new DevExpress.XtraEditors.GroupControl();
            this.rbGroupA = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbGroupB = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbGroupC = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbGroupD = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.chkNoTurnover = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.gbProfitCenters = new DevExpress.XtraEditors.GroupControl();
            this.clbProfitCenters = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkGroupByProfitCenter = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkUOMDetail = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkShowOnlyDataSelectedPeriod = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gpActivities = new DevExpress.XtraEditors.GroupControl();
            this.clbActivities = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkGroupByProfitActivity = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).BeginInit();
            this.gbPricelevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbGroups)).BeginInit();
            this.gbGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).BeginInit();
            this.gbArticleGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProfitCenters)).BeginInit();
            this.gbProfitCenters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbProfitCenters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByProfitCenter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyDataSelectedPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpActivities)).BeginInit();
            this.gpActivities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbActivities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByProfitActivity.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(481, 708);
            this.btnClose.TabIndex = 36;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(16, 708);
            this.btnStart.TabIndex = 35;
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
            this.lblTitle.Size = new System.Drawing.Size(586, 52);
            this.lblTitle.Text = "Group Analysis";
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(16, 138);
            this.lCustomReports.Size = new System.Drawing.Size(110, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(132, 138);
            this.cbCustomReports.Size = new System.Drawing.Size(273, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(133, 190);
            this.cbReportLanguage.Size = new System.Drawing.Size(272, 20);
            this.cbReportLanguage.TabIndex = 7;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 193);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(133, 216);
            this.cbCurrency.Size = new System.Drawing.Size(272, 20);
            this.cbCurrency.TabIndex = 8;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(16, 219);
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.AutoSize = true;
            this.lblTimeTo.Location = new System.Drawing.Point(269, 78);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Size = new System.Drawing.Size(42, 13);
            this.lblTimeTo.TabIndex = 9;
            this.lblTimeTo.Text = "Time to";
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.AutoSize = true;
            this.lblTimeFrom.Location = new System.Drawing.Point(269, 52);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Size = new System.Drawing.Size(54, 13);
            this.lblTimeFrom.TabIndex = 7;
            this.lblTimeFrom.Text = "Time from";
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(341, 78);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 3;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(341, 52);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 1;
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(133, 164);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(272, 20);
            this.cbVisibilityCriteria.TabIndex = 6;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.AutoSize = true;
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 164);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(80, 13);
            this.lblVisibilityCriteria.TabIndex = 15;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            // 
            // gbPricelevels
            // 
            this.gbPricelevels.Controls.Add(this.clbPricelevels);
            this.gbPricelevels.Location = new System.Drawing.Point(272, 327);
            this.gbPricelevels.Name = "gbPricelevels";
            this.gbPricelevels.Size = new System.Drawing.Size(300, 77);
            this.gbPricelevels.TabIndex = 12;
            this.gbPricelevels.Text = "Pricelevels";
            // 
            // clbPricelevels
            // 
            this.clbPricelevels.AlphanumericSort = true;
            this.clbPricelevels.CheckOnClick = true;
            this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPricelevels.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(20))||' '||description",
        "FROM pricelevels"};
            this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
            this.clbPricelevels.Name = "clbPricelevels";
            this.clbPricelevels.NullDescription = null;
            this.clbPricelevels.SearchMinNumChars = 0;
            this.clbPricelevels.SearchText = "";
            this.clbPricelevels.SelectedIndex = -1;
            this.clbPricelevels.Size = new System.Drawing.Size(296, 55);
            this.clbPricelevels.TabIndex = 26;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(16, 248);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 78);
            this.gbShops.TabIndex = 9;
            this.gbShops.Text = "Shops";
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
            this.clbShops.Size = new System.Drawing.Size(244, 56);
            this.clbShops.TabIndex = 17;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(272, 248);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(298, 78);
            this.gbTills.TabIndex = 10;
            this.gbTills.Text = "Tills";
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
            this.clbTills.Size = new System.Drawing.Size(294, 56);
            this.clbTills.TabIndex = 19;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(16, 327);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(248, 77);
            this.gbOperators.TabIndex = 11;
            this.gbOperators.Text = "Operators";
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
            this.clbOperators.Size = new System.Drawing.Size(244, 55);
            this.clbOperators.TabIndex = 21;
            // 
            // gbGroups
            // 
            this.gbGroups.Controls.Add(this.clbGroups);
            this.gbGroups.Location = new System.Drawing.Point(16, 405);
            this.gbGroups.Name = "gbGroups";
            this.gbGroups.Size = new System.Drawing.Size(248, 78);
            this.gbGroups.TabIndex = 13;
            this.gbGroups.Text = "Article groups";
            // 
            // clbGroups
            // 
            this.clbGroups.AlphanumericSort = true;
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbGroups.ListFillSql = new string[] {
        "SELECT g.id,CAST(g.code AS VARCHAR(30))||' '|| ",
        "COALESCE(lgcl.description, lgml.description, g.description)",
        "FROM groups g",
        "LEFT JOIN group_categories gc ON gc.id = g.group_category_id",
        "LEFT JOIN grp_categories_item_types gcit ON gcit.group_category_id = gc.id ",
        "LEFT JOIN ad_item_types ait ON ait.ID = gcit.item_type_id ",
        "LEFT JOIN lan_groups lgcl ON (lgcl.field_name = \'DESCRIPTION\' AND lgcl.language_id" +
            " = !!CurrentLanguageID AND lgcl.parent_id = g.id)",
        "LEFT JOIN lan_groups lgml ON (lgml.field_name = \'DESCRIPTION\' AND lgml.language_id" +
            " = !!MainLanguageID AND lgml.parent_id = g.id)",
        "WHERE (ait.table_name = \'ARTICLES\' OR g.group_category_id IS null) ",
        "!!VisibilityChildFilter",
        "GROUP BY g.id, g.code, COALESCE(lgcl.description, lgml.description, g.description)"};
            this.clbGroups.Location = new System.Drawing.Point(2, 20);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.NullDescription = null;
            this.clbGroups.SearchMinNumChars = 0;
            this.clbGroups.SearchText = "";
            this.clbGroups.SelectedIndex = -1;
            this.clbGroups.Size = new System.Drawing.Size(244, 56);
            this.clbGroups.TabIndex = 24;
            // 
            // gbArticleGroup
            // 
            this.gbArticleGroup.Controls.Add(this.rbGroupA);
            this.gbArticleGroup.Controls.Add(this.rbGroupB);
            this.gbArticleGroup.Controls.Add(this.rbGroupC);
            this.gbArticleGroup.Controls.Add(this.rbGroupD);
            this.gbArticleGroup.Location = new System.Drawing.Point(16, 638);
            this.gbArticleGroup.Name = "gbArticleGroup";
            this.gbArticleGroup.Size = new System.Drawing.Size(558, 52);
            this.gbArticleGroup.TabIndex = 18;
            this.gbArticleGroup.Text = "Group by";
            // 
            // rbGroupA
            // 
            this.rbGroupA.DbController = null;
            this.rbGroupA.DbFieldName = null;
            this.rbGroupA.DefaultValue = true;
            this.rbGroupA.EditValue = true;
            this.rbGroupA.Location = new System.Drawing.Point(8, 24);
            this.rbGroupA.Name = "rbGroupA";
            this.rbGroupA.Properties.Caption = "Group A";
            this.rbGroupA.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style3D | DevExpress.XtraEditors.Controls.CheckStyles.StyleFlat) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserBlack)));
            this.rbGroupA.Properties.RadioGroupIndex = 1;
            this.rbGroupA.Size = new System.Drawing.Size(102, 19);
            this.rbGroupA.TabIndex = 31;
            // 
            // rbGroupB
            // 
            this.rbGroupB.DbController = null;
            this.rbGroupB.DbFieldName = null;
            this.rbGroupB.Location = new System.Drawing.Point(126, 24);
            this.rbGroupB.Name = "rbGroupB";
            this.rbGroupB.Properties.Caption = "Group B";
            this.rbGroupB.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style3D | DevExpress.XtraEditors.Controls.CheckStyles.StyleFlat) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserBlack)));
            this.rbGroupB.Properties.RadioGroupIndex = 1;
            this.rbGroupB.Size = new System.Drawing.Size(102, 19);
            this.rbGroupB.TabIndex = 32;
            this.rbGroupB.TabStop = false;
            // 
            // rbGroupC
            // 
            this.rbGroupC.DbController = null;
            this.rbGroupC.DbFieldName = null;
            this.rbGroupC.Location = new System.Drawing.Point(245, 24);
            this.rbGroupC.Name = "rbGroupC";
            this.rbGroupC.Properties.Caption = "Group C";
            this.rbGroupC.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style3D | DevExpress.XtraEditors.Controls.CheckStyles.StyleFlat) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserBlack)));
            this.rbGroupC.Properties.RadioGroupIndex = 1;
            this.rbGroupC.Size = new System.Drawing.Size(102, 19);
            this.rbGroupC.TabIndex = 33;
            this.rbGroupC.TabStop = false;
            // 
            // rbGroupD
            // 
            this.rbGroupD.DbController = null;
            this.rbGroupD.DbFieldName = null;
            this.rbGroupD.Location = new System.Drawing.Point(364, 24);
            this.rbGroupD.Name = "rbGroupD";
            this.rbGroupD.Properties.Caption = "Group D";
            this.rbGroupD.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Style3D | DevExpress.XtraEditors.Controls.CheckStyles.StyleFlat) 
            | DevExpress.XtraEditors.Controls.CheckStyles.UserBlack)));
            this.rbGroupD.Properties.RadioGroupIndex = 1;
            this.rbGroupD.Size = new System.Drawing.Size(102, 19);
            this.rbGroupD.TabIndex = 34;
            this.rbGroupD.TabStop = false;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.AutoSize = true;
            this.lblParametersSet.Location = new System.Drawing.Point(16, 112);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(80, 13);
            this.lblParametersSet.TabIndex = 11;
            this.lblParametersSet.Text = "Parameters set";
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(16, 78);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(43, 13);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.AutoSize = true;
            this.lblDateFrom.Location = new System.Drawing.Point(16, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(55, 13);
            this.lblDateFrom.TabIndex = 3;
            this.lblDateFrom.Text = "Date from";
            // 
            // chkNoTurnover
            // 
            this.chkNoTurnover.DbController = null;
            this.chkNoTurnover.DbFieldName = null;
            this.chkNoTurnover.DefaultValue = true;
            this.chkNoTurnover.EditValue = true;
            this.chkNoTurnover.Location = new System.Drawing.Point(17, 567);
            this.chkNoTurnover.Name = "chkNoTurnover";
            this.chkNoTurnover.Properties.Caption = "Include no turnover articles";
            this.chkNoTurnover.Size = new System.Drawing.Size(186, 19);
            this.chkNoTurnover.TabIndex = 15;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(133, 112);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(272, 20);
            this.dbReportParameterSaver.TabIndex = 4;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(133, 78);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 2;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(133, 52);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;
            // 
            // gbProfitCenters
            // 
            this.gbProfitCenters.Controls.Add(this.clbProfitCenters);
            this.gbProfitCenters.Location = new System.Drawing.Point(272, 405);
            this.gbProfitCenters.Name = "gbProfitCenters";
            this.gbProfitCenters.Size = new System.Drawing.Size(302, 78);
            this.gbProfitCenters.TabIndex = 14;
            this.gbProfitCenters.Text = "Profit centers";
            // 
            // clbProfitCenters
            // 
            this.clbProfitCenters.AlphanumericSort = true;
            this.clbProfitCenters.CheckOnClick = true;
            this.clbProfitCenters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbProfitCenters.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM profit_centers",
        "ORDER BY code"};
            this.clbProfitCenters.Location = new System.Drawing.Point(2, 20);
            this.clbProfitCenters.Name = "clbProfitCenters";
            this.clbProfitCenters.NullDescription = null;
            this.clbProfitCenters.SearchMinNumChars = 0;
            this.clbProfitCenters.SearchText = "";
            this.clbProfitCenters.SelectedIndex = -1;
            this.clbProfitCenters.Size = new System.Drawing.Size(298, 56);
            this.clbProfitCenters.TabIndex = 26;
            // 
            // chkGroupByProfitCenter
            // 
            this.chkGroupByProfitCenter.DbController = null;
            this.chkGroupByProfitCenter.DbFieldName = null;
            this.chkGroupByProfitCenter.DefaultValue = true;
            this.chkGroupByProfitCenter.EditValue = true;
            this.chkGroupByProfitCenter.Location = new System.Drawing.Point(270, 567);
            this.chkGroupByProfitCenter.Name = "chkGroupByProfitCenter";
            this.chkGroupByProfitCenter.Properties.Caption = "Group by profit centers";
            this.chkGroupByProfitCenter.Size = new System.Drawing.Size(186, 19);
            this.chkGroupByProfitCenter.TabIndex = 16;
            // 
            // chkUOMDetail
            // 
            this.chkUOMDetail.DbController = null;
            this.chkUOMDetail.DbFieldName = null;
            this.chkUOMDetail.Location = new System.Drawing.Point(17, 592);
            this.chkUOMDetail.Name = "chkUOMDetail";
            this.chkUOMDetail.Properties.Caption = "Show unit of measure details";
            this.chkUOMDetail.Size = new System.Drawing.Size(181, 19);
            this.chkUOMDetail.TabIndex = 17;
            // 
            // chkShowOnlyDataSelectedPeriod
            // 
            this.chkShowOnlyDataSelectedPeriod.DbController = null;
            this.chkShowOnlyDataSelectedPeriod.DbFieldName = null;
            this.chkShowOnlyDataSelectedPeriod.Location = new System.Drawing.Point(270, 615);
            this.chkShowOnlyDataSelectedPeriod.Name = "chkShowOnlyDataSelectedPeriod";
            this.chkShowOnlyDataSelectedPeriod.Properties.Caption = "Show only data of the selected period";
            this.chkShowOnlyDataSelectedPeriod.Size = new System.Drawing.Size(304, 19);
            this.chkShowOnlyDataSelectedPeriod.TabIndex = 65;
            // 
            // gpActivities
            // 
            this.gpActivities.Controls.Add(this.clbActivities);
            this.gpActivities.Location = new System.Drawing.Point(274, 486);
            this.gpActivities.Name = "gpActivities";
            this.gpActivities.Size = new System.Drawing.Size(302, 77);
            this.gpActivities.TabIndex = 75;
            this.gpActivities.Text = "Profit Activities";
            // 
            // clbActivities
            // 
            this.clbActivities.AlphanumericSort = true;
            this.clbActivities.CheckOnClick = true;
            this.clbActivities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbActivities.ListFillSql = new string[] {
        "SELECT a.id,CAST(a.code AS VARCHAR(30))||\' \'||COALESCE(la.description, a.descripti" +
            "on) description",
        "FROM profit_activities a",
        "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name=\'DESCRI" +
            "PTION\' AND la.language_id=1",
        "ORDER BY a.code"};
            this.clbActivities.Location = new System.Drawing.Point(2, 20);
            this.clbActivities.Name = "clbActivities";
            this.clbActivities.NullDescription = null;
            this.clbActivities.SearchMinNumChars = 0;
            this.clbActivities.SearchText = "";
            this.clbActivities.SelectedIndex = -1;
            this.clbActivities.Size = new System.Drawing.Size(298, 55);
            this.clbActivities.TabIndex = 26;
            // 
            // chkGroupByProfitActivity
            // 
            this.chkGroupByProfitActivity.DbController = null;
            this.chkGroupByProfitActivity.DbFieldName = null;
            this.chkGroupByProfitActivity.DefaultValue = true;
            this.chkGroupByProfitActivity.EditValue = true;
            this.chkGroupByProfitActivity.Location = new System.Drawing.Point(270, 592);
            this.chkGroupByProfitActivity.Name = "chkGroupByProfitActivity";
            this.chkGroupByProfitActivity.Properties.Caption = "Group by profit activities";
            this.chkGroupByProfitActivity.Size = new System.Drawing.Size(298, 19);
            this.chkGroupByProfitActivity.TabIndex = 76;
            // 
            // GroupAnalisysForm
            // 
            this.ClientSize = new System.Drawing.Size(586, 758);
            this.Controls.Add(this.chkGroupByProfitActivity);
            this.Controls.Add(this.gpActivities);
            this.Controls.Add(this.chkShowOnlyDataSelectedPeriod);
            this.Controls.Add(this.chkUOMDetail);
            this.Controls.Add(this.chkGroupByProfitCenter);
            this.Controls.Add(this.gbProfitCenters);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbPricelevels);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.gbGroups);
            this.Controls.Add(this.gbArticleGroup);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.chkNoTurnover);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Group Analysis Profit Center";
            this.Name = "GroupAnalisysForm";
            this.ReportName = "GroupAnalisysProfitCenter";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Sales";
            this.Text = "Report Group Analysis Profit Center";
            this.Load += new System.EventHandler(this.GroupAnalisysForm_Load);
            this.Shown += new System.EventHandler(this.GroupAnalisysForm_Shown);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.chkNoTurnover, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gbArticleGroup, 0);
            this.Controls.SetChildIndex(this.gbGroups, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.gbPricelevels, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.gbProfitCenters, 0);
            this.Controls.SetChildIndex(this.chkGroupByProfitCenter, 0);
            this.Controls.SetChildIndex(this.chkUOMDetail, 0);
            this.Controls.SetChildIndex(this.chkShowOnlyDataSelectedPeriod, 0);
            this.Controls.SetChildIndex(this.gpActivities, 0);
            this.Controls.SetChildIndex(this.chkGroupByProfitActivity, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).EndInit();
            this.gbPricelevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbGroups)).EndInit();
            this.gbGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).EndInit();
            this.gbArticleGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProfitCenters)).EndInit();
            this.gbProfitCenters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbProfitCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByProfitCenter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyDataSelectedPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpActivities)).EndInit();
            this.gpActivities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbActivities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByProfitActivity.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IScheduledReport Members

        /// <summary>
        /// Explicit interface members, reachable only through an IScheduledReport reference; each
        /// one forwards to the inherited member of the same name.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return this.ReportName; }
            set { this.ReportName = value; }
        }

        /// <summary>
        /// Gets and sets the inherited parameter string unchanged.
        /// </summary>
        string IScheduledReport.ReportParameters
        {
            get { return this.ReportParameters; }
            set { this.ReportParameters = value; }
        }

        /// <summary>
        /// Prints to the named printer through the inherited Print.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        /// <summary>
        /// Mails the report through the inherited overload that takes no export format.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        /// <summary>
        /// Same as the overload above, with an explicit export format.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, QUAVORIX.Admin.Components.ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Saves to the given path in the given export format through the inherited Save.
        /// </summary>
        void IScheduledReport.Save(string path, QUAVORIX.Admin.Components.ReportExportFormat format)
		{
			Save(path, format);
		}

		#endregion
	}
}
