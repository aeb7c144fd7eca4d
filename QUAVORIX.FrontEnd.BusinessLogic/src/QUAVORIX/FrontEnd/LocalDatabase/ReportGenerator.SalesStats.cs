/*
 * Builds the SQL text for sales statistics reports; no method here runs a query, each one returns
 * a pair whose key is a report tag and whose value is the SQL. Every query starts from
 * transactions, joins one line table (articles, discounts, promotions or payments), left-joins
 * lookup tables and their translated descriptions for the operator's language, then appends the
 * shared TransFilter text for date range, till, shop and operator. Query-specific AND conditions,
 * GROUP BY and ORDER BY follow that filter text, so it must come after the joins and before those
 * conditions.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.LocalDatabase {
    public partial class ReportGenerator {

        /// <summary>
        /// Statistic of articles per pricelevel.
        /// </summary>
        private KeyValuePair<String, String> GetStatArticlesPerPricelevel(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Sums sold article lines per pricelevel, menu, article, VAT and tax mode, leaving out
            // deleted lines and lines that carry a causal operator.
            String sql;
            // Format arguments are {0}, the quoted translated "N/A" placeholder used when a code
            // or description is missing, and {1}, the operator language that picks rows from
            // lan_articles and lan_menus. The pricelevel comes from the line and falls back to the
            // transaction's. When taxable_amount is null, the taxable sum uses price plus discount
            // plus promotion discount: price 10.00, discount -1.50 and no promotion give 8.50. A
            // line with qty_weight -2 adds -2 to sum_negative_qty_weight and its taxable amount to
            // sum_negative_amounts, while positive lines add 0 to both.
            sql = String.Format(
                "SELECT"
                + " COALESCE(ta.pricelevel_id, t.pricelevel_id) pricelevel_id,"
                + " COALESCE(CAST(m.code AS VARCHAR(20)), '0') menu_code,"
                + " COALESCE(lm.description, m.description, {0}) menu_description,"
                + " COALESCE(a.code, {0}) article_code,"
                + " COALESCE(la.description, a.description, {0}) article_description,"
                + " COALESCE(mu.measure_unit_type,1) AS measure_unit_type,"
                + " COALESCE(a.article_type,1) AS i_article_type,"
                + " COALESCE(ta.not_printed,0) AS i_not_printed,"
                + " SUM(ta.qty_weight) sum_qty_weight,"
                + " COUNT(*) num_items,"
                + " SUM(ta.price) sum_amounts,"
                + " COALESCE(SUM(ta.discount),0) sum_discounts,"
                + " COALESCE(SUM(ta.promotion_discount),0) sum_promotions,"
                + " SUM(COALESCE(ta.taxable_amount, ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))) sum_taxable_amounts,"
                + " SUM(case when ta.qty_weight < 0 then ta.qty_weight else 0 end) sum_negative_qty_weight,"
                + "SUM(case when ta.qty_weight < 0 then COALESCE(ta.taxable_amount, ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)) else 0 end) sum_negative_amounts,"
                + "SUM(COALESCE(ta.service,0)) sum_service_amounts,"
                + " COALESCE(ta.vat_id, -1) vat_id,"
                + " COALESCE(ta.vat_percent, -1) f_vat_percent,"
                + " CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included "
                + "FROM transactions t "
                + "JOIN trans_articles ta"
                + " ON ta.transaction_id = t.id "
                + "LEFT JOIN menus m"
                + " ON m.id = ta.menu_id "
                + "LEFT JOIN articles a"
                + " ON a.id=ta.article_id "
                + "LEFT JOIN measure_units mu"
                + " ON mu.id=a.measure_unit_id "
                + "LEFT JOIN transaction_causals tk"
                + " ON tk.id = t.transaction_causal_id "
                + "LEFT JOIN lan_articles la"
                + " ON la.parent_id=a.id"
                + " AND la.field_name='DESCRIPTION'"
                + " AND la.language_id={1} "
                + "LEFT JOIN lan_menus lm"
                + " ON lm.parent_id=m.id"
                + " AND lm.field_name='DESCRIPTION'"
                + " AND lm.language_id={1} "
                + "",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID
            );

            // The filter text is appended after every join, and the next fragment begins with AND,
            // so this text has to end in a condition list that AND can extend.
            sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // The GROUP BY repeats the COALESCE on pricelevel and the tax-mode CASE exactly, so
            // rows split on the same values the SELECT shows. i_taxes_included is 1 only when the
            // transaction has neither tax_amount nor tax_exempt_code. Rows are sorted by article
            // code, VAT and tax mode, not by pricelevel, so rows of one pricelevel are not
            // guaranteed to be adjacent.
            sql += "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL "
                + "GROUP BY"
                + " COALESCE(ta.pricelevel_id, t.pricelevel_id),"
                + " m.code,"
                + " lm.description,"
                + " m.description,"
                + " la.description,"
                + " a.code,"
                + " a.description,"
                + " mu.measure_unit_type,"
                + " a.article_type,"
                + " ta.vat_id,"
                + " ta.vat_percent,"
                + " CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END,"
                + " ta.not_printed "
                + " ORDER BY a.code,ta.vat_id,ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END";

            // The key is a fixed tag string, and the caller uses it to tell this query's result
            // apart from the others.
            return new KeyValuePair<String, String>("StatArticlesPerPricelevel", sql);
        }

        /// <summary>
        /// Statistic of article groups.
        /// </summary>
        private KeyValuePair<String, String> GetStatArticleGroups(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals non-deleted article lines per combination of the article's four group levels,
            // a to d, without splitting by article or VAT.
            String sql;

            // Format arguments are {0} "N/A", {1} the language id, {2} the quoted field name
            // DESCRIPTION and {3} "UNKNOWN". Each group description tries the translation, then
            // the group's own description. If both are null, it shows N/A when the article has no
            // id at that level and UNKNOWN when it has one. The embedded line breaks only lay out
            // the SQL text. The filter text is concatenated inside the format string here, not
            // appended after formatting.
            sql = String.Format(
                "SELECT"
                + " g.code                                                                                   group_a_code,\r\n"
                + "       COALESCE( lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {3} END )    group_a_description,\r\n"
                + "       gb.code                                                                                            group_b_code,\r\n"
                + "       COALESCE( lgb.description, gb.description, CASE WHEN a.group_b_id IS NULL THEN {0} ELSE {3} END )  group_b_description,\r\n"
                + "       gc.code                                                                                            group_c_code,\r\n"
                + "       COALESCE( lgc.description, gc.description, CASE WHEN a.group_c_id IS NULL THEN {0} ELSE {3} END )  group_c_description,\r\n"
                + "       gd.code                                                                                            group_d_code,\r\n"
                + "       COALESCE( lgd.description, gd.description, CASE WHEN a.group_d_id IS NULL THEN {0} ELSE {3} END )  group_d_description,\r\n"
                + "       SUM( ta.qty_weight )                                                                               sum_qty_weight,\r\n"
                + "       SUM( ta.price )                                                                                    sum_amounts,\r\n"
                + "       COALESCE( SUM( ta.discount ), 0 )                                                                  sum_discounts,\r\n"
                + "       COALESCE( SUM( ta.promotion_discount ), 0 )                                                        sum_promotions,\r\n"
                + "       SUM( COALESCE( ta.taxable_amount, ta.price + COALESCE(ta.discount, 0)\r\n"
                + "                                         + COALESCE(ta.promotion_discount, 0) ) ) sum_taxable_amounts,\r\n"
                + "       SUM( CASE\r\n"
                + "              WHEN ta.qty_weight < 0 THEN ta.qty_weight\r\n"
                + "              ELSE 0\r\n"
                + "            END )                                                                 sum_negative_qty_weight,\r\n"
                + "       SUM( CASE\r\n"
                + "              WHEN ta.qty_weight < 0 THEN COALESCE( ta.taxable_amount, ta.price + COALESCE(ta.discount, 0)\r\n"
                + "                                                                       + COALESCE(ta.promotion_discount, 0) )\r\n"
                + "              ELSE 0\r\n"
                + "            END )                                                                 sum_negative_amounts,\r\n"
                + "       SUM( COALESCE( ta.service, 0 ) )                                           sum_service_amounts,\r\n"
                + "       SUM( CASE\r\n"
                + "            WHEN mu.measure_unit_type = 1 THEN qty_weight\r\n"
                + "            ELSE 1\r\n"
                + "          END )                                                                 sum_qty,\r\n"
                + "       SUM( CASE\r\n"
                + "             WHEN mu.measure_unit_type != 1 THEN qty_weight\r\n"
                + "             ELSE 0\r\n"
                + "          END )                                                                 sum_weight\r\n"
                + "FROM   TRANSACTIONS t\r\n"
                + "       JOIN TRANS_ARTICLES ta ON ta.transaction_id = t.id\r\n"
                + "       LEFT JOIN ARTICLES a ON a.id = ta.article_id\r\n"
                + "\t     LEFT JOIN measure_units mu ON mu.id=a.measure_unit_id \r\n"
                + "       LEFT JOIN TRANSACTION_CAUSALS tk ON tk.id = t.transaction_causal_id\r\n"
                + "       LEFT JOIN GROUPS g ON g.id = a.group_a_id\r\n"
                + "       LEFT JOIN GROUPS gb ON gb.id = a.group_b_id\r\n"
                + "       LEFT JOIN GROUPS gc ON gc.id = a.group_c_id\r\n"
                + "       LEFT JOIN GROUPS gd ON gd.id = a.group_d_id\r\n"
                + "       LEFT JOIN LAN_GROUPS lg ON lg.parent_id = g.id AND lg.field_name = {2} AND lg.language_id = {1}\r\n"
                + "       LEFT JOIN LAN_GROUPS lgb ON lgb.parent_id = gb.id AND lgb.field_name = {2} AND lgb.language_id = {1}\r\n"
                + "       LEFT JOIN LAN_GROUPS lgc ON lgc.parent_id = gc.id AND lgc.field_name = {2} AND lgc.language_id = {1}\r\n"
                + "       LEFT JOIN LAN_GROUPS lgd ON lgd.parent_id = gd.id AND lgd.field_name = {2} AND lgd.language_id = {1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID)
                + " AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL\r\n"
                + "GROUP  BY \r\n"
                + "  g.code, COALESCE( lg.description,  g.description,  CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gb.code,COALESCE( lgb.description, gb.description, CASE WHEN a.group_b_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gc.code,COALESCE( lgc.description, gc.description, CASE WHEN a.group_c_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gd.code,COALESCE( lgd.description, gd.description, CASE WHEN a.group_d_id IS NULL THEN {0} ELSE {3} END)\r\n"
                + "ORDER  BY \r\n"
                + "  g.code, COALESCE( lg.description,  g.description,  CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gb.code,COALESCE( lgb.description, gb.description, CASE WHEN a.group_b_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gc.code,COALESCE( lgc.description, gc.description, CASE WHEN a.group_c_id IS NULL THEN {0} ELSE {3} END),\r\n"
                + "  gd.code,COALESCE( lgd.description, gd.description, CASE WHEN a.group_d_id IS NULL THEN {0} ELSE {3} END)"
                , 
                SqlHelper.ToChar(Trl.T("N/A")),
                operatorLanguageID, 
                SqlHelper.Quote("DESCRIPTION"),
                SqlHelper.ToChar(Trl.T("UNKNOWN"))
            );
            
            // Unlike the other methods, the key comes from the TagStatArticleGroups member rather
            // than a string literal.
            return new KeyValuePair<String, String>(TagStatArticleGroups, sql);
        }


        /// <summary>
        /// Statistic of deleted articles.
        /// </summary>
        private KeyValuePair<String, String> GetStatDeletedArticles(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Lists only deleted article lines, those with a delete operator, grouped by
            // first-level group, article, VAT and tax mode.
            String sql;

            // Format arguments are {0} "N/A", {1} the language id and {2} "UNKNOWN". The condition
            // delete_operator_id IS NOT NULL reverses the filter used by the sales queries, and
            // causal_operator_id is not checked, so deleted lines with a causal are counted too.
            // la.description is in the GROUP BY, so the translated article description can be
            // selected without an aggregate.
            sql = String.Format(
                "SELECT"
                + " g.code group_code,"
                + " COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END) group_description,"
                + " COALESCE(a.code, {0}) article_code,"
                + " COALESCE(la.description, a.description, {0}) article_description,"
                + " COALESCE(mu.measure_unit_type,1) AS measure_unit_type,"
                + " COALESCE(a.article_type,1) AS i_article_type,"
                + " COALESCE(ta.not_printed, 0) AS i_not_printed,"
                + " SUM(ta.qty_weight) sum_qty_weight,"
                + " COUNT(*) num_items,"
                + " SUM(ta.price) sum_amounts,"
                + " COALESCE(SUM(ta.discount), 0) sum_discounts,"
                + " COALESCE(SUM(ta.promotion_discount),0) sum_promotions,"
                + " SUM(COALESCE(ta.taxable_amount, ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))) sum_taxable_amounts,"
                + " SUM(case when ta.qty_weight < 0 then ta.qty_weight else 0 end) sum_negative_qty_weight,"
                + "SUM(case when ta.qty_weight < 0 then COALESCE(ta.taxable_amount, ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)) else 0 end) sum_negative_amounts,"
                + "SUM(COALESCE(ta.service, 0)) sum_service_amounts,"
                + "COALESCE(ta.vat_id, -1) vat_id,"
                + " COALESCE(ta.vat_percent, -1) f_vat_percent,"
                + " CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included "
                + "FROM transactions t"
                + " JOIN trans_articles ta ON ta.transaction_id = t.id"
                + " LEFT JOIN articles a ON a.id=ta.article_id"
                + " LEFT JOIN measure_units mu ON mu.id=a.measure_unit_id"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " LEFT JOIN groups g ON g.id = a.group_a_id"
                + " LEFT JOIN lan_articles la ON la.parent_id=a.id AND la.field_name='DESCRIPTION' AND la.language_id={1}"
                + " LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID)
                + "AND ta.delete_operator_id IS NOT NULL "
                + "GROUP BY g.code, COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END), a.code, a.description, mu.measure_unit_type, a.article_type, ta.vat_id, ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END, ta.not_printed, la.description "
                + "ORDER BY g.code, a.code, ta.vat_id, ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN"))
            );

            // Deleted-article rows are returned under their own tag so they stay separate from the
            // sales totals.
            return new KeyValuePair<String, String>("StatDeletedArticles", sql);
        }


        /// <summary>
        /// Statistic of groups with VATs.
        /// </summary>
        private KeyValuePair<String, String> GetStatGroupsVats(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals non-deleted, non-causal article lines per first-level group, VAT percent and
            // tax mode, with no per-article rows.
            String sql;

            // Format arguments are {0} "N/A", {1} the language id and {2} "UNKNOWN", the last
            // passed through Quote. Only the VAT percent is grouped and not vat_id, so two VAT ids
            // with the same percent fall into one row. A line with no VAT percent is reported as
            // -1. The taxable and negative sums use the same fallback formula as the article
            // statistics.
            sql = String.Format(
                "SELECT"
                + " g.code group_code,"
                + " COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END) group_description,"
                + " SUM(ta.qty_weight) sum_qty_weight,"
                + " SUM(ta.price) sum_amounts,"
                + " COALESCE(SUM(ta.discount),0) sum_discounts,"
                + " COALESCE(SUM(ta.promotion_discount),0) sum_promotions,"
                + " SUM(COALESCE(ta.taxable_amount, ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))) sum_taxable_amounts,"
                + " SUM(case when ta.qty_weight < 0 then ta.qty_weight else 0 end) sum_negative_qty_weight,"
                + "SUM(case when ta.qty_weight < 0 then COALESCE(ta.taxable_amount, ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)) else 0 end) sum_negative_amounts,"
                + "SUM(COALESCE(ta.service,0)) sum_service_amounts,"
                + " COALESCE(ta.vat_percent, -1) f_vat_percent,"
                + " CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included "
                + "FROM transactions t"
                + " INNER JOIN trans_articles ta ON ta.transaction_id = t.id"
                + " LEFT JOIN articles a ON a.id=ta.article_id"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " LEFT JOIN groups g ON g.id = a.group_a_id"
                + " LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID)
                + "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL "
                + "GROUP BY g.code,"
                + "COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END),"
                + "ta.vat_percent,"
                + "CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END "
                + "ORDER BY g.code,ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END",
                SqlHelper.Quote(Trl.T("N/A")), 
                operatorLanguageID, 
                SqlHelper.Quote(Trl.T("UNKNOWN"))
            );

            // The result is tagged StatGroupsVats for the caller.
            return new KeyValuePair<String, String>("StatGroupsVats", sql);
        }


        /// <summary>
        /// Statistic of offered or discarded articles.
        /// </summary>
        public KeyValuePair<String, String> GetStatOfferedDiscardedArticles(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID, DbArticleCausal.Types causalType) {
            // This is the only public method in this part, and its extra causalType argument
            // selects which article causal lines are summed.
            String sqlTag;
            String sql;

            // Offer maps to the offered tag, and every other causal type maps to the discarded
            // tag.
            sqlTag = (causalType == DbArticleCausal.Types.Offer ? "StatOfferedArticles" : "StatDiscardedArticles");
            // The inner join on article_causals keeps only lines that have a causal, and the
            // filter matches ac.causal_type against the enum's integer value, written into the SQL
            // as digits. Deleted lines are excluded. vat_id and vat_percent appear in the GROUP BY
            // but not in the SELECT, so one article with two VAT rates gives two rows that look
            // the same. Rows are sorted by group code, then article code.
            sql = String.Format(
                "SELECT g.code group_code,"
                + " COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END) group_description,"
                + " COALESCE(a.code, {0}) article_code,"
                + " COALESCE(la.description, a.description, {0}) article_description,"
                + " COALESCE(mu.measure_unit_type, 1) AS measure_unit_type,"
                + " COALESCE(a.article_type,1) AS i_article_type,"
                + " COALESCE(ta.not_printed,0) AS i_not_printed,"
                + " SUM(ta.qty_weight) sum_qty_weight,"
                + " COUNT(*) num_items,"
                + " SUM(ta.price) sum_amounts,"
                + " COALESCE(SUM(ta.discount),0) sum_discounts,"
                + " COALESCE(SUM(ta.promotion_discount),0) sum_promotions,"
                + " SUM(case when ta.qty_weight < 0 then ta.qty_weight else 0 end) sum_negative_qty_weight,"
                + " SUM(case when ta.qty_weight < 0 then COALESCE(ta.taxable_amount, ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)) else 0 end) sum_negative_amounts,"
                + " ac.code causal_code,"
                + " COALESCE(lac.description, ac.description, {0}) causal_description "
                + "FROM transactions t"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " JOIN trans_articles ta ON ta.transaction_id=t.id"
                + " JOIN article_causals ac ON ac.id=ta.causal_id"
                + " LEFT JOIN articles a ON a.id=ta.article_id"
                + " LEFT JOIN groups g ON g.id = a.group_a_id"
                + " LEFT JOIN measure_units mu ON mu.id=a.measure_unit_id"
                + " LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1}"
                + " LEFT JOIN lan_articles la ON la.parent_id=a.id AND la.field_name='DESCRIPTION' AND la.language_id={1}"
                + " LEFT JOIN lan_article_causals lac ON lac.parent_id = ac.id AND lac.field_name='DESCRIPTION' AND lac.language_id={1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID)
                + "AND ta.delete_operator_id IS NULL AND ac.causal_type = " + Convert.ToInt32(causalType).ToString() + " "
                + "GROUP BY g.code,"
                + "COALESCE(lg.description, g.description, CASE WHEN a.group_a_id IS NULL THEN {0} ELSE {2} END),"
                + "a.code,"
                + "a.description,"
                + "mu.measure_unit_type,"
                + " a.article_type,"
                + "ta.vat_id,"
                + "ta.vat_percent,"
                + " ta.not_printed,"
                + " la.description,"
                + " ac.code,"
                + " ac.description,"
                + " lac.description "
                + "ORDER BY g.code,a.code",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN"))
            );

            // The tag picked from causalType above keys the result.
            return new KeyValuePair<String, String>(sqlTag, sql);
        }


        /// <summary>
        /// Statistic of discounts.
        /// </summary>
        private KeyValuePair<String, String> GetStatDiscounts(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals manually applied discounts per discount and its first-level group. Lines
            // created by a promotion are excluded by the promotion_id IS NULL condition.
            String sql;

            // Format arguments are {0} "N/A", {1} the language id and {2} "UNKNOWN". The group
            // comes from the discount's group_a_id, not from an article. A discount line whose
            // discount row is missing shows N/A as its code and description. sum_qty and
            // sum_amounts add td.quantity and td.amount over every matching line.
            sql = String.Format(
                "SELECT g.code group_code,COALESCE(lg.description, g.description, CASE WHEN d.group_a_id IS NULL THEN {0} ELSE {2} END) group_description,COALESCE(d.code, {0}) discount_code,COALESCE(ld.description, d.description, {0}) discount_description,SUM(td.quantity) sum_qty,SUM(td.amount) sum_amounts "
                + "FROM transactions t"
                + " INNER JOIN trans_discounts td ON t.ID = td.transaction_id"
                + " LEFT JOIN discounts d ON td.discount_id = d.id"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " LEFT JOIN groups g ON g.id = d.group_a_id"
                + " LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1}"
                + " LEFT JOIN lan_discounts ld ON ld.parent_id=d.id AND ld.field_name='DESCRIPTION' AND ld.language_id={1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID)
                + "AND td.promotion_id is null "
                + "GROUP by g.code,"
                + " COALESCE(lg.description, g.description, CASE WHEN d.group_a_id IS NULL THEN {0} ELSE {2} END),"
                + " d.code,"
                + " d.description,"
                + " ld.description "
                + "ORDER BY g.code,d.code",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN"))
            );

            // The result is tagged StatDiscounts.
            return new KeyValuePair<String, String>("StatDiscounts", sql);
        }


        /// <summary>
        /// Statistic of promotions.
        /// </summary>
        private KeyValuePair<String, String> GetStatPromotions(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals promotion lines per promotion and the promotion's own group, with quantity,
            // amount, article amount and discount sums.
            String sql;

            // Format arguments are {0} "N/A", {1} the language id and {2} "UNKNOWN". The group is
            // resolved through p.group_id, so the N/A or UNKNOWN choice depends on whether the
            // promotion has a group id. No condition follows the filter text, so the GROUP BY is
            // appended straight after it.
            sql = String.Format(
                "SELECT g.code group_code, COALESCE(lg.description, g.description, CASE WHEN p.group_id IS NULL THEN {0} ELSE {2} END) group_description, COALESCE(p.code, {0}) promotion_code,COALESCE(lp.description, p.description, {0}) promotion_description,SUM(tp.quantity) sum_qty, SUM(tp.amount) sum_amounts, SUM(tp.articles_amount) sum_articles_amount, SUM(tp.discount) sum_discounts "
                + "FROM transactions t"
                + " INNER JOIN trans_promotions tp ON tp.transaction_id = t.id"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " LEFT JOIN promotions p ON p.id=tp.promotion_id"
                + " LEFT JOIN lan_promotions lp ON (lp.parent_id=p.id AND lp.field_name='DESCRIPTION' AND lp.language_id={1})"
                + " LEFT JOIN groups g ON g.id = p.group_id"
                + " LEFT JOIN lan_groups lg ON lg.parent_id=g.id AND lg.field_name='DESCRIPTION' AND lg.language_id={1} "
                + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID) 
                + "GROUP by g.code,"
                + " COALESCE(lg.description, g.description, CASE WHEN p.group_id IS NULL THEN {0} ELSE {2} END),"
                + " p.code,p.description,lp.description "
                + "ORDER BY g.code, p.code",
                SqlHelper.Quote(Trl.T("N/A")),
                operatorLanguageID,
                SqlHelper.ToChar(Trl.T("UNKNOWN"))
            );
            
            // The result is tagged StatPromotions.
            return new KeyValuePair<String, String>("StatPromotions", sql);
        }


        /// <summary>
        /// Statistic of payments.
        /// </summary>
        private KeyValuePair<String, String> GetStatPayments(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals non-prepayment payments per payment method, currency, voucher, credit card,
            // card type and digital payment.
            String sql;

            // The only format argument is {0}, the language id for lan_payments. The payment
            // description has no N/A fallback, so it can be null. sum_amounts_precollected adds
            // only amounts whose card row has prepay_mode 1. Each *_ordering column turns a
            // missing code into a single space, so rows without a currency, voucher or card get a
            // text sort key instead of null. card_type is reported only for payment_type 2 and is
            // null for any other type.
            sql = String.Format(
                "SELECT p.payment_type payment_type, p.code payment_code, COALESCE(lp.description, p.description) payment_description, COUNT(*) num_ops, SUM(tp.amount) sum_amounts, SUM(CASE WHEN tc.prepay_mode = " + 1.ToString() + " THEN tp.amount ELSE 0 END) sum_amounts_precollected, "
                + "(CASE WHEN c.code IS NULL THEN ' ' ELSE CAST(c.code AS VARCHAR(20)) END) curr_code_ordering, c.code curr_code, c.description curr_description, COALESCE(SUM(tp.currency_amount), 0) curr_amount, (CASE WHEN v.code IS NULL THEN ' ' ELSE CAST(v.code AS VARCHAR(20)) END) voucher_code_ordering, v.code voucher_code, v.description voucher_description, SUM(tp.voucher_quantity) i_voucher_qty, "
                + "(CASE WHEN cc.code IS NULL THEN ' ' ELSE CAST(cc.code AS VARCHAR(20)) END) credit_card_code_ordering, cc.code credit_card_code, cc.description credit_card_description, "
                + "(CASE WHEN p.payment_type = 2 THEN tc.card_type ELSE null END) card_type, d.code digital_payment_code, d.description digital_payment_description "
                + "FROM transactions t"
                + " INNER JOIN trans_payments tp ON (tp.transaction_id = t.id)"
                + " INNER JOIN payments p"
                + " ON (p.id = tp.payment_id)"
                + " LEFT JOIN transaction_causals tk ON (tk.id = t.transaction_causal_id)"
                + " LEFT JOIN trans_cards tc ON (tc.transaction_id = t.id)"
                + " LEFT JOIN currencies c ON (c.id = tp.currency_id)"
                + " LEFT JOIN vouchers v ON (v.id = tp.voucher_id)"
                + " LEFT JOIN digital_payments d ON (d.id = tp.digital_payment_id)"
                + " LEFT JOIN credit_cards cc"
                + " ON (cc.id = tp.credit_card_id)"
                + " LEFT JOIN lan_payments lp ON (lp.parent_id=p.id AND lp.field_name='DESCRIPTION' AND lp.language_id={0}) ", 
                operatorLanguageID
            );
            // The filter text goes after the joins, and the conditions below extend it with AND.
            sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // is_prepayment <> 1 also drops rows where is_prepayment is null, because a comparison
            // with null is not true. The GROUP BY repeats the card_type CASE so the grouped values
            // match the selected ones. The ORDER BY uses the ordering aliases from the SELECT
            // list.
            sql += "AND tp.transaction_id = t.id "
            + "AND tp.is_prepayment <> 1 AND p.id = tp.payment_id "
            + "GROUP BY p.payment_type, p.code, p.description, c.code, c.description, lp.description, v.code, v.description, cc.code, cc.description, "
            + "(CASE WHEN p.payment_type = 2 THEN tc.card_type ELSE NULL END), d.code, d.description "
            + "ORDER BY p.code, curr_code_ordering, voucher_code_ordering, credit_card_code_ordering";

            // The result is tagged StatPayments.
            return new KeyValuePair<String, String>("StatPayments", sql);
        }


        /// <summary>
        /// Statistic of pricelevels.
        /// </summary>
        private KeyValuePair<String, String> GetStatPricelevels(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals non-deleted article lines without a causal per resolved pricelevel: article
            // prices, discounts and promotion discounts.
            String sql;

            // The inner join on pricelevels uses the line's pricelevel or else the transaction's,
            // so a line with neither, or with an id that has no pricelevel row, is left out. The
            // translation join uses the same COALESCE and not p.id. The only format argument is
            // the language id.
            sql = String.Format(
                "SELECT p.id pricelevel_id, CAST(p.code AS VARCHAR(20)) pricelevel_code,COALESCE(lp.description, p.description) pricelevel_description,SUM(ta.price) sum_articles,COALESCE(SUM(ta.discount),0) sum_discounts,COALESCE(SUM(ta.promotion_discount),0) sum_promotion_discounts "
                + "FROM transactions t"
                + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id"
                + " JOIN trans_articles ta ON ta.transaction_id=t.id"
                + " JOIN pricelevels p ON p.id=COALESCE(ta.pricelevel_id, t.pricelevel_id)"
                + " LEFT JOIN lan_pricelevels lp ON lp.parent_id=COALESCE(ta.pricelevel_id, t.pricelevel_id) AND lp.field_name='DESCRIPTION' AND lp.language_id={0} ", 
                operatorLanguageID
            );
            // The filter text is appended before the exclusion conditions below.
            sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // This query checks causal_id, while the article statistics above check
            // causal_operator_id. p.id is grouped along with code and description, so two
            // pricelevels sharing a code stay in separate rows.
            sql += "AND ta.delete_operator_id IS NULL AND ta.causal_id IS NULL "
            + "GROUP BY p.id, p.code, p.description, lp.description "
            + "ORDER BY p.code";

            // The result is tagged StatPricelevels.
            return new KeyValuePair<String, String>("StatPricelevels", sql);
        }


        /// <summary>
        /// Statistic of credit cards.
        /// </summary>
        private KeyValuePair<String, String> GetStatCreditCards(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID) {
            // Counts and totals payment lines per credit card, with no language parameter because
            // only the card's own code and description are read.
            String sql;

            // trans_payments and credit_cards are listed with comma joins after the LEFT JOIN, so
            // their join conditions are not here but in the AND clause placed after the filter
            // text.
            sql = "SELECT cc.code creditcard_code, cc.description creditcard_description, COUNT(*) num_ops, SUM(tp.amount) sum_amounts "
            + "FROM transactions t"
            + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id "
            + ", trans_payments tp "
            + ", credit_cards cc ";
            // The filter text sits between the FROM list and the join conditions, so those
            // conditions depend on it opening the WHERE clause.
            sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // cc.id = tp.credit_card_id keeps only payments whose card id matches a credit_cards
            // row. Prepayment lines are not excluded here, unlike the payments query.
            sql += "AND tp.transaction_id = t.id AND cc.id = tp.credit_card_id "
            + " GROUP by cc.code, cc.description "
            + " ORDER BY cc.code";

            // The result is tagged StatCreditCards.
            return new KeyValuePair<String, String>("StatCreditCards", sql);
        }

        /// <summary>
        /// Statistic of credit cards per terminal.
        /// </summary>
        private KeyValuePair<String, String> GetStatCreditCardsTerminals(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID) {
            // Same as the credit card statistic, but also split by the pay-at-table terminal
            // recorded on each payment.
            String sql;

            // tp.pay_at_table_terminal_id is selected unaliased, so the result column keeps that
            // name. Payments with no terminal id form their own group.
            sql = "SELECT cc.code creditcard_code, cc.description creditcard_description, tp.pay_at_table_terminal_id, COUNT(*) num_ops, SUM(tp.amount) sum_amounts "
            + "FROM transactions t"
            + " LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id "
            + ", trans_payments tp "
            + ", credit_cards cc ";
            // As in the credit card query, the filter text comes before the comma-join conditions.
            sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // Rows are sorted by terminal first, then by card code, so all cards of one terminal
            // follow each other.
            sql += "AND tp.transaction_id = t.id AND cc.id = tp.credit_card_id "
            + " GROUP by cc.code, cc.description, tp.pay_at_table_terminal_id "
            + " ORDER BY tp.pay_at_table_terminal_id, cc.code";

            // The result is tagged StatCreditCardsTerminals.
            return new KeyValuePair<String, String>("StatCreditCardsTerminals", sql);
        }

        /// <summary>
        /// Statistic of prepayments.
        /// </summary>
        private KeyValuePair<String, String> GetStatPrepayments(DateTime fromDate, DateTime toDate, Boolean useBookkeepingDate, Int32 tillID, Int32 shopID, Int32 operatorID, Int32 operatorLanguageID) {
            // Totals prepayment lines, meaning is_prepayment = 1, per payment method, currency,
            // voucher and credit card, with load and unload sums.
            String sql;

            // The inner join on trans_cards keeps only transactions that have a card row. Card
            // loads and unloads split amounts by sign: lines of 50 and -20 give sum_card_loads 50,
            // sum_card_unloads -20 and sum_amounts 30. A null bonus_load counts as 0. Voucher
            // descriptions use the lan_vouchers translation when one exists. The only format
            // argument is the language id, used by both translation joins.
            sql = String.Format(
                "SELECT p.payment_type payment_type, p.code payment_code, COALESCE(lp.description, p.description) payment_description, COUNT(*) num_ops, SUM(tp.amount) sum_amounts, SUM(CASE WHEN tc.prepay_mode = " + 1.ToString() + " THEN tp.amount ELSE 0 END) sum_amounts_precollected, "
                + "(CASE WHEN c.code IS NULL THEN ' ' ELSE CAST(c.code AS VARCHAR(20)) END) curr_code_ordering, c.code curr_code, c.description curr_description, COALESCE(SUM(tp.currency_amount), 0) curr_amount, SUM(CASE WHEN tp.amount > 0 THEN tp.amount ELSE 0 END) sum_card_loads, SUM(CASE WHEN tp.amount < 0 THEN tp.amount ELSE 0 END) sum_card_unloads, SUM(CASE WHEN tp.bonus_load is not null THEN tp.bonus_load ELSE 0 END) sum_card_bonus_loads, "
                + "(CASE WHEN v.code IS NULL THEN ' ' ELSE CAST(v.code AS VARCHAR(20)) END) voucher_code_ordering, v.code voucher_code, COALESCE(lv.description, v.description) voucher_description, SUM(tp.voucher_quantity) i_voucher_qty, "
                + "(CASE WHEN cc.code IS NULL THEN ' ' ELSE CAST(cc.code AS VARCHAR(20)) END) credit_card_code_ordering, cc.code credit_card_code, cc.description credit_card_description "
                + "FROM transactions t"
                + " INNER JOIN trans_payments tp ON (tp.transaction_id = t.id)"
                + " INNER JOIN payments p ON (p.id = tp.payment_id)"
                + " INNER JOIN trans_cards tc ON tc.transaction_id = t.id"
                + " LEFT JOIN transaction_causals tk ON (tk.id = t.transaction_causal_id)"
                + " LEFT JOIN currencies c ON (c.id = tp.currency_id)"
                + " LEFT JOIN vouchers v ON (v.id = tp.voucher_id)"
                + " LEFT JOIN credit_cards cc ON (cc.id = tp.credit_card_id)"
                + " LEFT JOIN lan_vouchers lv ON (lv.parent_id=v.id AND lv.field_name='DESCRIPTION' AND lv.language_id={0})"
                + " LEFT JOIN lan_payments lp ON (lp.parent_id=p.id AND lp.field_name='DESCRIPTION' AND lp.language_id={0}) ",
                    operatorLanguageID
                );

                // The filter text is appended after the joins, and the prepayment condition
                // extends it with AND.
                sql += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
                // Only rows flagged as prepayments are counted, the complement of the payments
                // query. The sort order matches the payments statistic, and the ordering aliases
                // come from the SELECT list.
                sql += "AND tp.is_prepayment = 1 "
                + "GROUP by p.payment_type, p.code, p.description, c.code, c.description, lp.description, lv.description, v.code, v.description, cc.code, cc.description "
                + "ORDER BY p.code, curr_code_ordering, voucher_code_ordering, credit_card_code_ordering";

            // The result is tagged StatPrepayments.
            return new KeyValuePair<String, String>("StatPrepayments", sql);
        }
    }
}
