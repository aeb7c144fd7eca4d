/*
 * Collects filter choices for a menu sales analysis (dates, a time window, visibility criteria,
 * shops, tills, operators, price levels, menus and an optional customer) and turns them into a
 * report. PrepareReport first takes a snapshot of the price-level selection. It then fills the
 * dataset with one row per menu and article from CreateArticlesQuery, and three further queries
 * copy per-menu quantity, amount, offered and discard figures onto those rows.
 * CalculateMenuPercents then gives each article its share of its menu, and
 * SetReportLayoutVariables writes the chosen filters into the report header. Changing the
 * visibility criteria refills every list under that criteria, and a group of handlers keeps the
 * Clear all button enabled only while some search text or selection exists.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using QUAVORIX.SharedData;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using Report.MenuReport;
using QUAVORIX.SharedData.MailParameters;

namespace Report.Menu
{
    public partial class MenuAnalysisForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Snapshot of the price-level IDs checked when the report was started. All four query
        /// builders read this field rather than clbPricelevels, so PreparePricelevelsList must run
        /// before any of them builds its SQL.
        /// </summary>
        StringCollection pricelevelsList = new StringCollection();

        /// <summary>
        /// Returns the same report class that PrepareReport creates.
        /// </summary>
        public override System.Type MasterReportType
        {
            get
            {
                return typeof(MenuAnalisysReport);
            }
        }

        public MenuAnalysisForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base OnLoad runs first. After it, both date editors are reset to today, which
        /// replaces the fixed designer date, and the list event handlers are wired.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;
            // Wiring here, after the base load, means the Clear all button follows each check and
            // search in the boxes from then on.
            BindDbCheckedListEvent();
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        /// <summary>
        /// On first show, the visibility combo is set to the logged-in operator's own criteria.
        /// GetVisibilityCriteriaId later falls back to the same value when the combo is empty.
        /// </summary>
        private void MenuAnalysisForm_Shown(object sender, EventArgs e)
        {
            cbVisibilityCriteria.DbValue = Convert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// Runs the report only when PrepareReport succeeds. If the data selection fails, nothing
        /// is executed.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            DevExpress.XtraReports.UI.XtraReport report;
            System.Data.DataSet data;

            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true);
            }
        }

        /// <summary>
        /// Builds the report and its dataset in a fixed order. Data selection comes first, then
        /// per-menu enrichment of the rows it produced, then the percentage pass, and finally
        /// layout. Both out parameters are assigned before the early return, so the caller receives
        /// objects even when the method returns false.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out System.Data.DataSet data)
        {
            // Must come before any query is built, because every query builder reads
            // pricelevelsList.
            PreparePricelevelsList();

            MenuAnalysisDataset dsReport = new MenuAnalysisDataset();
            MenuAnalisysReport menuAnalysisReport = new MenuAnalisysReport();
            data = dsReport;
            report = menuAnalysisReport;

            // Calculate data
            var queries = new ReportQueries();
            // Only the articles query fills the dataset here. The menu totals below come from
            // separate selects and are merged into these rows afterwards.
            queries.Add(dsReport, "menus_data", CreateArticlesQuery());
            if (!SelectDataTables(queries))
            {
                return false;
            }

            // These steps work on the rows selected above, and the percentage pass must stay last.
            // It needs reference_price per row, and it relies on the rows being grouped by menu
            // code, which both ORDER BY variants of the articles query keep.
            GetMenuDetails(dsReport, menuAnalysisReport);                               // Get Menu details (Quantity, Amount)
            GetMenuDetailsOffered(dsReport, menuAnalysisReport);                        // Get Menu details (Offered)
            GetMenuDetailsDiscard(dsReport, menuAnalysisReport);                        // Get Menu details (Discard)
            CalculateMenuPercents(dsReport, menuAnalysisReport);                        // Calculate Menu byPercents

            // Stored report state is loaded before the layout labels are set, so the filter texts
            // written by SetReportLayoutVariables are the ones that appear.
            cbCustomReports.LoadReportState(menuAnalysisReport);
            SetReportLayoutVariables(menuAnalysisReport);

            // When articles are not printed, the detail band is hidden and the article header text
            // is blanked. The article rows are still selected, because the menu figures and totals
            // are derived from them.
            if (!chkPrintArticles.Checked)
            {
                menuAnalysisReport.detailBand.Visible = false;
                menuAnalysisReport.xrcArticleHeader.Text = "";
            }

            RegisterCurrencyLabel(menuAnalysisReport.xrlCurrency, false);
            return true;
        }

        /// <summary>
        /// Returns one row per menu with the summed menu quantity and amount for the period. It
        /// keeps only transactions and menu lines without a delete operator, and only transactions
        /// whose causal is counted in statistics; a transaction with no causal counts as 1 through
        /// the COALESCE.
        /// </summary>
        private string CreateMenuDetailsQuery()
        {
            // Get total quantity and amount for menus
            string sql =
                "SELECT tm.menu_id menu_id, m.code menu_code, SUM(tm.qty) menu_quantity, SUM(€[tm.amount + COALESCE(tm.discount,0) + COALESCE(tm.promotion_discount,0)]) menu_amount " +
                "FROM transactions t " +
                "INNER JOIN trans_menus tm ON t.id = tm.transaction_id " +
                "INNER JOIN menus m ON m.id = tm.menu_id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "LEFT JOIN transaction_causals tcau ON tcau.ID = t.transaction_causal_id " +
                "LEFT JOIN customers c ON c.card_num = t.card_num ";

            // WHERE

            sql += " WHERE t.delete_operator_id IS NULL " +
            "AND COALESCE(tcau.in_statistics,1) = 1 " +
            "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
            "!!ShopsFilter ";

            // Customers are matched by card number. Once a customer is chosen, the filter on c.id
            // drops every transaction that has no matching customer row, even though the join is
            // LEFT. Single quotes in the value are doubled before it is embedded.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += String.Format("AND c.id = '{0}'", Convert.ToString(cbCustomer.DbValue).Replace("'", "''"));
            }

            // Adds the shop macro for the effective visibility criteria, then one ID-list filter
            // for each list box. Price levels come from the pricelevelsList snapshot.
            sql += QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
            SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("m.id", clbMenus.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.pricelevel_id", pricelevelsList) +
            " AND tm.delete_operator_id IS NULL ";

            // The time editors' DbValue is compared directly with DATE_MINUTES, on the 0 to 1439
            // scale matched by edTimeTo's designer default of 1439. With the defaults 0 and 1439,
            // the first branch covers the whole day.
            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);
            // A later end time gives an inclusive window. Otherwise the window wraps past
            // midnight: 1320 to 120 gives ">=1320 OR <=120". Equal times, such as 600 and 600,
            // yield ">=600 OR <=600", which matches every minute.
            if (timeTo > timeFrom)
            {
                sql += String.Format(
                    "AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ",
                    timeFrom, timeTo);
            }
            else
            {
                if (timeFrom >= 0)
                    sql += "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom + " ";
                if (timeTo <= 1439)
                    sql += "OR DATE_MINUTES(t.trans_date)<=" + timeTo + ")";
            }
            // menu_code is grouped together with menu_id so that it can be selected and used in
            // the ORDER BY.
            sql += " GROUP BY tm.menu_id, m.code ORDER BY m.code";
            // ApplyChangeRatio is applied to the finished SQL using the transaction alias t, as in
            // the articles query.
            sql = ApplyChangeRatio(sql, "t");
            return sql;
        }

        /// <summary>
        /// For each menu, counts the distinct transactions that contain the menu and at least one
        /// undeleted article line with article causal type 1. This is the same causal type that the
        /// articles query counts as pieces_sold_offer.
        /// </summary>
        private string CreateMenuDetailsQueryOffer()
        {
            // Get menu details (Offered)
            string sql =
                "SELECT tm.menu_id menu_id, m.code menu_code, count(distinct t.id) menu_offered_quantity " +
                "FROM transactions t " +
                "LEFT JOIN transaction_causals tcau on tcau.id = t.Transaction_causal_id " +
                "INNER JOIN trans_menus tm ON tm.transaction_id = t.id " +
                "INNER JOIN menus m ON m.id = tm.menu_id " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "LEFT JOIN article_causals ac ON ac.id = ta.causal_id " +
                "LEFT JOIN customers c ON c.card_num = t.card_num ";

            // WHERE

            sql += " WHERE t.delete_operator_id IS NULL " +
            "AND ta.delete_operator_id IS NULL " +
            "AND ac.causal_type = 1 " +
            "AND COALESCE(tcau.in_statistics,1) = 1 " +
            "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
            "!!ShopsFilter ";

            // Uses the same customer filter as the amount query, with single quotes doubled.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += String.Format("AND c.id = '{0}'", Convert.ToString(cbCustomer.DbValue).Replace("'", "''"));
            }

            // The visibility, list and price-level filters match the other queries, so the counts
            // cover the same set of transactions.
            sql += QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
            SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("m.id", clbMenus.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.pricelevel_id", pricelevelsList) +
            " AND tm.delete_operator_id IS NULL ";

            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);
            // Uses the same time-window rule as CreateMenuDetailsQuery, including the wrap past
            // midnight when the end time is not later than the start.
            if (timeTo > timeFrom)
            {
                sql += String.Format(
                    "AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ",
                    timeFrom, timeTo);
            }
            else
            {
                if (timeFrom >= 0)
                    sql += "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom + " ";
                if (timeTo <= 1439)
                    sql += "OR DATE_MINUTES(t.trans_date)<=" + timeTo + ")";
            }

            // Unlike the amount query, this query is returned without ApplyChangeRatio, and it
            // yields only counts.
            sql += " GROUP BY tm.menu_id, m.code ORDER BY m.code";

            return sql;
        }

        /// <summary>
        /// Works like the offered query but with article causal type 2, the type the articles query
        /// counts as pieces_sold_perte. The result goes into menu_discard_quantity.
        /// </summary>
        private string CreateMenuDetailsQueryDiscard()
        {
            // Get menu details (Discard)
            string sql =
                "SELECT tm.menu_id menu_id, m.code menu_code, count(distinct t.id) menu_discard_quantity " +
                "FROM transactions t " +
                "LEFT JOIN transaction_causals tcau ON tcau.ID = t.transaction_causal_id " +
                "INNER JOIN trans_menus tm ON tm.transaction_id = t.ID " +
                "INNER JOIN menus m on m.ID = tm.menu_id " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.ID " +
                "INNER JOIN shops ON shops.ID = t.shop_id " +
                "LEFT JOIN article_causals ac ON ac.ID = ta.causal_id " +
                "LEFT JOIN customers c ON c.card_num = t.card_num ";

            // WHERE

            sql += " WHERE t.delete_operator_id IS NULL " +
            "AND ta.delete_operator_id IS NULL " +
            "AND ac.causal_type = 2 " +
            "AND COALESCE(tcau.in_statistics,1) = 1 " +
            "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
             "!!ShopsFilter ";

            // Uses the same customer filter as the other queries, with single quotes doubled.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += String.Format("AND c.id = '{0}'", Convert.ToString(cbCustomer.DbValue).Replace("'", "''"));
            }

            sql += QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
            SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("m.id", clbMenus.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.pricelevel_id", pricelevelsList) +
            " AND tm.delete_operator_id IS NULL ";

            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);
            // Uses the same time-window rule as the other queries.
            if (timeTo > timeFrom)
            {
                sql += String.Format(
                    "AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ",
                    timeFrom, timeTo);
            }
            else
            {
                if (timeFrom >= 0)
                    sql += "AND (DATE_MINUTES(t.trans_date)>=" + timeFrom + " ";
                if (timeTo <= 1439)
                    sql += "OR DATE_MINUTES(t.trans_date)<=" + timeTo + ")";
            }

            // No ApplyChangeRatio is applied here either; only a count is selected.
            sql += " GROUP BY tm.menu_id, m.code ORDER BY m.code";

            return sql;
        }

        /// <summary>
        /// Builds the main dataset query, one row per menu and article, taking the menu from
        /// ta.menu_id rather than trans_menus. Each description and note falls back from the report
        /// language, to the main multilanguage language, to the base column.
        /// </summary>
        private string CreateArticlesQuery()
        {
            // pieces_sold adds qty_weight for measure unit type 1. For every other unit it adds
            // SIGN(qty_weight), so each line counts as +1, -1 or 0. reference_price_percent is
            // null when SUM(ta.price) is 0, which avoids a division by zero. The null and 0
            // columns only reserve fields: the menu ones are filled by the later Get... and
            // percentage steps, while the offer and perte ones stay 0 in this form.
            string sql = String.Format(
                    "SELECT m.id menu_id, m.code menu_code, COALESCE(lm1.description, lm2.description, m.description) menu_description, " +
                    "a.code article_code, COALESCE(la1.description, la2.description, a.description) article_description, " +
                    "COALESCE(ln11.description, ln12.description, a.notes1) article_notes1, " +
                    "COALESCE(ln21.description, ln22.description, a.notes2) article_notes2, " +
                    "COALESCE(ln31.description, ln32.description, a.notes3) article_notes3, " +
                    "SUM(€[CASE WHEN ta.causal_id IS null THEN ta.price ELSE 0 END]) amount_sold," +
                    "SUM(€[CASE WHEN ta.causal_id IS null THEN (ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)) ELSE 0 END]) amount_net," +
                    "SUM(CASE WHEN ta.causal_id IS null THEN CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END ELSE 0 END) pieces_sold," +
                    "SUM(CASE WHEN ac.causal_type = 1 THEN CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END ELSE 0 END) pieces_sold_offer," +
                    "SUM(CASE WHEN ac.causal_type = 2 THEN CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END ELSE 0 END) pieces_sold_perte," +
                    "SUM(CASE WHEN mu.measure_unit_type<>1 THEN ta.qty_weight ELSE NULL END) quantity_sold," +
                    "ROUND(SUM(€[CASE WHEN ta.causal_id IS null AND ta.qty_weight <> 0 THEN ta.price/ta.qty_weight ELSE 0 END]), 2) average_price," +
                    "SUM(€[COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)]) amount_discounted," +
                    "ROUND(SUM(€[CASE WHEN ta.causal_id IS null AND ta.qty_weight <> 0 THEN (COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)) / ta.qty_weight ELSE 0 END]), 2) average_discount, " +
                    "SUM(€[CASE WHEN ta.causal_id IS null THEN COALESCE (ta.reference_price, ta.price) ELSE 0 END]) reference_price," +
                    "ROUND(CASE WHEN SUM(ta.price) = 0 THEN null ELSE SUM(€[COALESCE(ta.reference_price,ta.price)])/SUM(€[ta.price]) END * 100, 2) reference_price_percent," +
                    "null menu_percent, null menu_quantity, null menu_amount, null menu_offered_quantity, null menu_discard_quantity, " +
                    // offered
                    "0 amount_sold_offer, 0 amount_net_offer, 0 quantity_sold_offer, 0 average_price_offer, 0 amount_discounted_offer, 0 average_discount_offer, 0 reference_price_offer, 0 reference_price_percent_offer, " +
                    // discard
                    "0 amount_sold_perte,0 amount_net_perte,0 quantity_sold_perte, 0 average_price_perte, 0 amount_discounted_perte, 0 average_discount_perte, 0 reference_price_perte,0 reference_price_percent_perte " +
                    "FROM transactions t " +
                    "INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) " +
                    "INNER JOIN menus m ON (m.id = ta.menu_id) " +
                    "INNER JOIN shops ON (shops.id = t.shop_id) " +
                    "INNER JOIN articles a ON (a.id = ta.article_id) " +
                    // Språk menyrad
                    "LEFT JOIN lan_menus lm1 ON (lm1.parent_id = m.id AND lm1.field_name = 'DESCRIPTION' AND lm1.language_id = {0}) " +
                    "LEFT JOIN lan_menus lm2 ON (lm2.parent_id = m.id AND lm2.field_name = 'DESCRIPTION' AND lm2.language_id = {1}) " +
                    // Språk artikelrad
                    "LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0}) " +
                    "LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1}) " +
                    // Art. notes1
                    "LEFT JOIN lan_articles ln11 ON (ln11.parent_id = a.id AND ln11.field_name = 'NOTES1' AND ln11.language_id = {0}) " +
                    "LEFT JOIN lan_articles ln12 ON (ln12.parent_id = a.id AND ln12.field_name = 'NOTES1' AND ln12.language_id = {1}) " +
                    // Art. notes2
                    "LEFT JOIN lan_articles ln21 ON (ln21.parent_id = a.id AND ln21.field_name = 'NOTES2' AND ln21.language_id = {0}) " +
                    "LEFT JOIN lan_articles ln22 ON (ln22.parent_id = a.id AND ln22.field_name = 'NOTES2' AND ln22.language_id = {1}) " +
                    // Art. notes3
                    "LEFT JOIN lan_articles ln31 ON (ln31.parent_id = a.id AND ln31.field_name = 'NOTES3' AND ln31.language_id = {0}) " +
                    "LEFT JOIN lan_articles ln32 ON (ln32.parent_id = a.id AND ln32.field_name = 'NOTES3' AND ln32.language_id = {1}) " +
                    "LEFT JOIN article_causals ac ON (ac.id = ta.causal_id) " +
                    "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                    "LEFT JOIN customers c ON (c.card_num = t.card_num) " +
                    "INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id) " +
                    "WHERE t.delete_operator_id IS null AND ta.delete_operator_id IS null AND COALESCE(tcau.in_statistics, 1) = 1 AND t.bookkeeping_date BETWEEN {2} AND {3} !!ShopsFilter ",
                    Trl.LanguageCodeToHash(ReportLanguage), QUAVORIX.Admin.Components.Globals.MainMultilanguageLanguageID,
                    SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue)
                    );

            // Unlike the other queries, this customer filter ends with a trailing space before the
            // next filter is appended.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += String.Format("AND c.id = '{0}' ", Convert.ToString(cbCustomer.DbValue).Replace("'", "''"));
            }
            // Applies the same visibility and list filters as the menu queries but adds no
            // trans_menus deletion check, because this query does not join trans_menus.
            sql += QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
            SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("m.id", clbMenus.GetSelectedItemsIDs()) +
            SqlHelper.GetIdListSqlFilter("t.pricelevel_id", pricelevelsList);

            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);
            // Applies the same time-window rule as the menu queries. A start later than the end
            // selects minutes from the start up to midnight plus those from midnight up to the
            // end.
            if (timeTo > timeFrom)
            {
                sql += String.Format("AND (DATE_MINUTES(t.trans_date) >= {0} AND DATE_MINUTES(t.trans_date) <= {1}) ",
                    timeFrom, timeTo);
            }
            else
            {
                if (timeFrom >= 0)
                    sql += "AND (DATE_MINUTES(t.trans_date) >= " + timeFrom + " ";
                if (timeTo <= 1439)
                    sql += "OR DATE_MINUTES(t.trans_date) <= " + timeTo + ") ";
            }

            // The GROUP BY repeats the COALESCE expressions exactly, because the grouped
            // description and note columns are computed values.
            sql += "GROUP BY m.id, m.code, COALESCE(lm1.description, lm2.description, m.description), a.code, " +
                "COALESCE(la1.description, la2.description, a.description), " +
                "COALESCE(ln11.description, ln12.description, a.notes1), " +
                "COALESCE(ln21.description, ln22.description, a.notes2), " +
                "COALESCE(ln31.description, ln32.description, a.notes3) ";

            // Both orderings keep m.code first. This keeps each menu's rows contiguous, which
            // CalculateMenuPercents depends on. The option only changes the order of articles
            // within a menu.
            if (chkOrderByArticleQuantity.Checked)
            {
                sql += "ORDER BY m.code ASC, pieces_sold DESC";
            }
            else
            {
                sql += "ORDER BY m.code, a.code";
            }

            // ApplyChangeRatio is applied after ORDER BY has been appended, so it receives the
            // complete statement.
            sql = ApplyChangeRatio(sql, "t");

            return sql;
        }

        /// <summary>
        /// Copies each menu's quantity and amount onto every article row of that menu, so the
        /// values repeat per article. Rows whose menu has no detail record keep the null selected
        /// for them.
        /// </summary>
        private void GetMenuDetails(System.Data.DataSet dataSet, MenuAnalisysReport report)
        {
            // The menu-details SQL goes through SqlParser before it is selected, as do the offered
            // and discard queries.
            QUAVORIX.SharedData.DbData.DbDataTable menuDetail = QUAVORIX.Admin.Components.Globals.SelectTable(new SqlParser(CreateMenuDetailsQuery()).ToString());
            // Percent, Amount, Quantity
            DataTable table = dataSet.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                int menuId = Convert.ToInt32(row["menu_id"]);

                // Each row is matched by menu_id against the detail table, which holds one record
                // per menu.
                var menuDetailRecord = menuDetail.GetRecordByFieldValue("menu_id", menuId);
                if (menuDetailRecord != null)
                {
                    row["menu_quantity"] = menuDetailRecord["menu_quantity"];
                    row["menu_amount"] = menuDetailRecord["menu_amount"];
                }
            }

            // The report total is summed over the detail records rather than the article rows, so
            // each menu's quantity counts once however many articles it has.
            report.ReportMenuQuantityTotal = 0;
            foreach (QUAVORIX.SharedData.DbData.DbDataRecord rec in menuDetail)
            {
                report.ReportMenuQuantityTotal += ReportParameterForm.ObjectToDecimal(rec["menu_quantity"]);
            }
        }

        /// <summary>
        /// Copies each menu's offered count onto all of its article rows. Menus with no qualifying
        /// transaction keep null. The report parameter is not used here.
        /// </summary>
        private void GetMenuDetailsOffered(System.Data.DataSet dataSet, MenuAnalisysReport report)
        {
            QUAVORIX.SharedData.DbData.DbDataTable menuDetailOffer = QUAVORIX.Admin.Components.Globals.SelectTable(new SqlParser(CreateMenuDetailsQueryOffer()).ToString());
            DataTable table = dataSet.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                int menuId = Convert.ToInt32(row["menu_id"]);

                // A missing record means no transaction of that menu had an article line of causal
                // type 1.
                var menuDetailOfferRecord = menuDetailOffer.GetRecordByFieldValue("menu_id", menuId);
                if (menuDetailOfferRecord != null)
                {
                    row["menu_offered_quantity"] = menuDetailOfferRecord["menu_offered_quantity"];
                }
            }
        }

        /// <summary>
        /// Copies each menu's discard count onto all of its article rows in the same way. Menus
        /// with no such transaction keep null.
        /// </summary>
        private void GetMenuDetailsDiscard(System.Data.DataSet dataSet, MenuAnalisysReport report)
        {
            QUAVORIX.SharedData.DbData.DbDataTable menuDetailDiscard = QUAVORIX.Admin.Components.Globals.SelectTable(new SqlParser(CreateMenuDetailsQueryDiscard()).ToString());
            DataTable table = dataSet.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                int menuId = Convert.ToInt32(row["menu_id"]);

                var menuDetailDiscardRecord = menuDetailDiscard.GetRecordByFieldValue("menu_id", menuId);
                if (menuDetailDiscardRecord != null)
                {
                    row["menu_discard_quantity"] = menuDetailDiscardRecord["menu_discard_quantity"];
                }
            }
        }
        
        /// <summary>
        /// Computes menu_percent for each row as its reference_price divided by the sum of
        /// reference_price over that menu's contiguous rows. Menu A with rows of 30 and 70 gives 30
        /// and 70 percent. ReportReferenceTotal adds up the group sums that are not zero, and
        /// ReportNetTotal adds amount_net over every row.
        /// </summary>
        private void CalculateMenuPercents(System.Data.DataSet dataSet, MenuAnalisysReport report)
        {
            report.ReportNetTotal = 0;
            report.ReportReferenceTotal = 0;
            DataTable table = dataSet.Tables[0];
            // lastStartRow marks the first row of the current menu group. Percentages for a group
            // are written only when the next menu code appears, or after the loop ends.
            int lastStartRow = 0;
            string lastMenu = "";
            decimal menuByPercentValueTotal = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                // A null menu code is treated as the empty string. Because lastMenu also starts
                // empty, such leading rows join the first group without triggering a flush.
                string currentMenu = row["menu_code"] == DBNull.Value ? string.Empty : SafeConvert.ToString(row["menu_code"]);
                if (currentMenu != lastMenu)
                {
                    // A group whose reference total is 0 is skipped, so its rows keep the null
                    // menu_percent from the query and do not divide by zero. Its sum also adds
                    // nothing to ReportReferenceTotal.
                    if (menuByPercentValueTotal != 0)
                    {
                        for (int j = lastStartRow; j < i; j++)
                        {
                            DataRow groupRow = table.Rows[j];
                            groupRow["menu_percent"] = ReportParameterForm.ObjectToDecimal(groupRow["reference_price"]) * 100 / menuByPercentValueTotal;
                        }
                        report.ReportReferenceTotal += menuByPercentValueTotal;
                    }
                    lastStartRow = i;
                    lastMenu = currentMenu;
                    menuByPercentValueTotal = 0;
                }

                // The sum is reset at each menu change before the current row is added, so the new
                // group starts with this row's value.
                menuByPercentValueTotal += ReportParameterForm.ObjectToDecimal(row["reference_price"]);
                // The net total is taken over every row regardless of grouping.
                report.ReportNetTotal += ReportParameterForm.ObjectToDecimal(row["amount_net"]);
            }

            // The final group never meets a following menu change inside the loop, so it is
            // flushed here with the same rule.
            if (menuByPercentValueTotal != 0)
            {
                for (int i = lastStartRow; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    row["menu_percent"] = ReportParameterForm.ObjectToDecimal(row["reference_price"]) * 100 / menuByPercentValueTotal;
                }
                report.ReportReferenceTotal += menuByPercentValueTotal;
            }
        }

        /// <summary>
        /// Refreshes the snapshot from the list box's current checks. All later SQL uses this
        /// snapshot.
        /// </summary>
        private void PreparePricelevelsList()
        {
            pricelevelsList = clbPricelevels.GetSelectedItemsIDs();
        }

        /// <summary>
        /// Writes the logo, the printing operator and a readable summary of every chosen filter
        /// into the report's labels. The translated "All" text is passed to GetCodesFromIDs for
        /// each list.
        /// </summary>
        private void SetReportLayoutVariables(MenuAnalisysReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo2.Image = this.ReportLogo;

            // Printed by  operator
            report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", ReportLanguage, QUAVORIX.Admin.Components.Globals.Operator["code"], QUAVORIX.Admin.Components.Globals.Operator["description"]);

            // Sites
            string textValue = ReportParameterForm.GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            // A space is added after each comma so that code lists read as "A, B" in the report.
            textValue = textValue.Replace(",", ", ");
            report.xrlShops.Text = textValue;

            // Tills
            textValue = ReportParameterForm.GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            textValue = textValue.Replace(",", ", ");
            report.xrlTills.Text = textValue;

            // Operators
            textValue = ReportParameterForm.GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            textValue = textValue.Replace(",", ", ");
            report.xrlOperators.Text = textValue;

            // Pricelevels
            textValue = ReportParameterForm.GetCodesFromIDs("pricelevels", clbPricelevels.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            textValue = textValue.Replace(",", ", ");
            report.xrlPricelevels.Text = textValue;

            // Menus
            textValue = ReportParameterForm.GetCodesFromIDs("menus", clbMenus.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            textValue = textValue.Replace(",", ", ");
            report.xrlMenus.Text = textValue;

            // Date
            report.xrlDateRange.Text = $"{edDateFrom.DateTime.ToString("d")} - {edDateTo.DateTime.ToString("d")}";
            // The time frame shows each editor's Time in short time format, while the date range
            // uses short date format.
            report.xrlTimeFrame.Text = $"{edTimeFrom.Time.ToString("t")} - {edTimeTo.Time.ToString("t")}";

            // Customer
            if (cbCustomer.DbValue != DBNull.Value)
            {
                // Fill with the selected customer
                string code, description;
                // When a customer is chosen, its code and description are read back from the combo
                // for the label.
                cbCustomer.GetCodeDescription(out code, out description);
                textValue = code + " " + description;
            }
            else
            {
                // No customer selected = "All"
                textValue = Trl.TL("All", ReportLanguage);
            }
            report.xrlCustomer.Text = textValue;

            // Shows the criteria the report was filtered by, which is the combo's value or the
            // operator's own when the combo is empty. The ID is an int from
            // GetVisibilityCriteriaId.
            QUAVORIX.SharedData.DbData.DbDataRecord record = QUAVORIX.Admin.Components.Globals.SelectRecord("select code, description from visibility_criteria where id = " + GetVisibilityCriteriaId());
            report.xrlVisibilityCriteria.Text = String.Format("{0} {1}", record["code"], record["description"]);

            // A second label always shows the operator's own visibility, whatever criteria was
            // chosen in the combo.
            QUAVORIX.SharedData.DbData.DbDataRecord recordVisibility = QUAVORIX.Admin.Components.Globals.SelectRecord("SELECT code, description from visibility_criteria WHERE id = " + QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = Trl.TL("Visibility: {0} {1}", ReportLanguage, recordVisibility["code"], recordVisibility["description"]);


            //Include articles
            report.xrlPrintArticles.Text = Trl.TL(chkPrintArticles.Checked ? "Yes" : "No", ReportLanguage);
        }

        /// <summary>
        /// Visibility macros are switched to the chosen criteria only while the lists and the menu
        /// combo refill. They are then restored to the operator's own criteria. The fills must stay
        /// between the two calls, or they would load under the wrong visibility.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            //Set operator visibility
            QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            clbOperators.FillListBox();
            clbShops.FillListBox();
            clbTills.FillListBox();
            clbPricelevels.FillListBox();
            clbMenus.FillListBox();
            cbSearchMenu.FillComboBox();
            // Restoring the operator's criteria leaves the macros as they were for any code that
            // runs later.
            QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// When a menu is picked in the search combo, the matching entry in clbMenus is found by ID
        /// and selected. An ID that is not in the list, for example one hidden by visibility,
        /// changes nothing.
        /// </summary>
        private void cbSearchMenu_OnFieldChanged(string fieldName, object fieldValue)
        {
            if (fieldValue != DBNull.Value)
            {
                int menuID = Convert.ToInt32(fieldValue);
                int index = -1;

                // This is a linear scan that stops at the first item whose ID matches.
                for (int i = 0; i < clbMenus.Items.Count; i++)
                {
                    if (clbMenus.GetItemID(i) == menuID)
                    {
                        index = i;
                        break;
                    }
                }

                if (index != -1)
                {
                    clbMenus.SetSelected(index, true);
                }
            }
            // This runs even when the field was cleared to DBNull, so the button state follows the
            // emptied search text.
            EnableClearButton();
        }

        /// <summary>
        /// Returns the chosen visibility criteria, falling back to the operator's own when the
        /// combo holds DBNull. Every query and the visibility label use this value.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int visibilityCriteriaId = SafeConvert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visibilityCriteriaId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }

            return visibilityCriteriaId;
        }

        /// <summary>
        /// Subscribes both the check and the search-text events of each box in CheckedListBoxes to
        /// the same Clear all state update.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox checkedList in CheckedListBoxes)
            {
                checkedList.SearchTextChanged += SearchTextChanged;
                checkedList.ItemCheck += ItemCheck;
            }
        }

        /// <summary>
        /// Any check change re-evaluates whether there is anything for Clear all to clear.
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
        /// Empties the menu search text and calls Clear on every box in CheckedListBoxes. The
        /// button state is not recomputed directly here.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            cbSearchMenu.Text = string.Empty;
            foreach (DbCheckedListBox checkedList in CheckedListBoxes)
            {
                checkedList.Clear();
            }
        }

        /// <summary>
        /// Enables Clear all if the menu search combo has text, or if any box has search text or at
        /// least one checked ID. If no box has either, including when there are no boxes at all,
        /// the button is disabled.
        /// </summary>
        private void EnableClearButton()
        {
            // Text in the search combo alone is enough, so the box loop is skipped.
            if (!string.IsNullOrEmpty(cbSearchMenu.Text))
            {
                btnClear.Enabled = true;
                return;
            }

            bool isSearched = false;
            foreach (DbCheckedListBox checkedList in CheckedListBoxes)
            {
                // Each pass overwrites the flag, so the break at the first match is what keeps a
                // true result.
                isSearched = !string.IsNullOrEmpty(checkedList.SearchText) || checkedList.GetSelectedItemsIDs().Count > 0;
                if (isSearched)
                {
                    break;
                }
            }

            btnClear.Enabled = isSearched;
        }
    }
}
