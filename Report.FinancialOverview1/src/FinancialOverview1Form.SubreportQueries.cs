/*
 * Builds the SQL text for the report's subreports: sales by article group, VAT, credit cards,
 * vouchers, digital payments, currencies, payment methods and payment types. Each builder combines
 * the shared Filters text with its own joins, then groups and sums. The group and VAT builders
 * produce different SQL when CustomersForm.UsePrepayMode is set, and the VAT builder also branches
 * on VatToResume. Amount expressions are wrapped in €[...] markers. Every builder except the
 * currencies one returns its text through ApplyChangeRatio with the transactions alias "t".
 */
#region Using Directives

using System;
using System.Linq;
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;

#endregion

namespace Report.FinancialOverview1
{
    public partial class FinancialOverview1Form : QUAVORIX.Admin.Components.ReportParameterForm, IScheduledReport
    {
        #region create query per report parameters

        /// <summary>
        /// Returns the article-group subreport query, with one row per group, description and VAT
        /// rate, plus in prepay mode a row for prepay recharges. Both forms return the same column
        /// names, so the subreport can bind either. Some of those columns always come back NULL
        /// (vat_amount, group_percent, the percent columns, and taxable_amount in prepay mode), and
        /// dummy is always NULL.
        /// </summary>
        private string CreateGroupsQuery()
        {
            // Holds the SQL built by whichever branch runs; the final ApplyChangeRatio call sees
            // it either way.
            string tmpQuery;
            // In prepay mode each article line is split between its own VAT and the shop's prepay
            // article VAT (pav) in the first two UNION ALL branches, and recharge payments form a
            // third branch. The outer GROUP BY re-sums the three inside vat_table. Placeholders:
            // {0} Filters, {1} the rounding digits (12), {2} the quoted translated label, {3} the
            // report language hash, {4} the main multilanguage language ID, {5} group. Group codes
            // are cast to VARCHAR(20) so they can union with the literal '-1' of the recharge
            // branch.
            if (CustomersForm.UsePrepayMode)
                // Constructing the query for groups, taking into account the prepayment mode.
                tmpQuery = string.Format("SELECT group_code, group_description, vat_percent, vat_code, SUM(sum_quantity) sum_quantity, " +
                "SUM(gross_amount) gross_amount, SUM(discount) discount, NULL vat_amount, NULL group_percent, NULL discount_percent, NULL gross_discount_percent, NULL taxable_amount, NULL dummy " +
                "FROM (" +
                "SELECT CAST(g.code AS VARCHAR(20)) group_code, COALESCE(lg1.description, lg2.description, g.description) group_description, " +
                "ta.vat_percent vat_percent,  CAST(v.code AS VARCHAR(20)) vat_code " +
                "        , SUM ( CASE WHEN ta.vat_id = pav.id AND ta.taxable_amount = 0 THEN " +
                "            CASE WHEN mu.measure_unit_type = 1 THEN " + // There aren't service in prepay mode
                "                ta.qty_weight " +
                "            ELSE " +
                "                SIGN (ta.qty_weight) " +
                "            END " +
                "        ELSE " +
                "            CASE WHEN (€[(ta.price + COALESCE(ta.service, 0))]) <> 0 THEN " +
                "                ROUND(ta.qty_weight * ((€[(COALESCE(ta.taxable_amount, ta.price) + COALESCE(ta.service, 0))]) / (€[(ta.price + COALESCE(ta.service, 0))])), {1}) " +
                "            ELSE " +
                "                ta.qty_weight " +
                "            END " +
                "        END " +
                "    ) sum_quantity " +
                "        , SUM( CASE WHEN ta.vat_id = pav.id AND ta.taxable_amount = 0 THEN " +
                "        (€[(ta.price + COALESCE(ta.service, 0))])" +
                "       ELSE " +
                "        (€[(COALESCE(ta.taxable_amount, ta.price) + COALESCE(ta.service, 0))])" +
                "       END " +
                "    ) gross_amount " +
                "        , SUM ( CASE WHEN ta.vat_id = pav.id AND ta.taxable_amount = 0 THEN " +
                "         (€[(COALESCE(-ta.discount, 0) + COALESCE(-ta.promotion_discount, 0))])" +
                "        ELSE " +
                "            CASE WHEN (€[(ta.price + COALESCE(ta.service, 0))]) <> 0 THEN " +
                "                 ROUND((€[(COALESCE(-ta.discount, 0) + COALESCE(-ta.promotion_discount, 0))]) * ((€[(COALESCE(ta.taxable_amount, ta.price) + COALESCE(ta.service, 0))]) / (€[(ta.price + COALESCE(ta.service, 0))])), {1}) " +
                "            ELSE " +
                "                 (€[(COALESCE(-ta.discount, 0) + COALESCE(-ta.promotion_discount, 0))])" +
                "            END " +
                "        END" +
                "       ) discount " +
                "FROM transactions t " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
                "INNER JOIN articles a ON a.id = ta.article_id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                " " +
                "LEFT JOIN vats v ON v.id = ta.vat_id " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                "LEFT JOIN groups g ON g.id = a.group_{5}_id " +
                "LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {3}) " +
                "LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {4}) " +
                "LEFT JOIN vats pav ON pav.id = shops.prepay_article_vat_id " +
                "INNER JOIN measure_units mu ON a.measure_unit_id = mu.id " +
                "{0} AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL " +
                "GROUP BY g.code, COALESCE(lg1.description, lg2.description, g.description), ta.vat_percent, v.code " +
                "UNION ALL " +
                "SELECT CAST(g.code AS VARCHAR(20)) group_code, COALESCE(lg1.description, lg2.description, g.description) group_description, pav.vat_percent vat_percent, " +
                "CAST(pav.code AS VARCHAR(20)) vat_code, " +
                "        SUM ( " +
                "                CASE WHEN (€[(ta.price + COALESCE(ta.service, 0))]) <> 0 THEN " +
                "                    ROUND(ta.qty_weight * ((€[(ta.price + COALESCE(ta.service, 0) - ta.taxable_amount)]) / (€[(ta.price + COALESCE(ta.service, 0))])), {1}) " +
                "                ELSE " +
                "                    ta.qty_weight " +
                "                END " +
                "            ) sum_quantity " +
                "        , SUM(" +
                "               (€[(ta.price + COALESCE(ta.service, 0) - ta.taxable_amount)])" +
                "            ) gross_amount " +
                "        , SUM(" +
                "                    CASE WHEN (€[(ta.price + COALESCE(ta.service, 0))]) <> 0 THEN " +
                "                         ROUND((€[(COALESCE(-ta.discount, 0) + COALESCE(-ta.promotion_discount, 0))]) * ((€[(ta.price + COALESCE(ta.service, 0) - ta.taxable_amount)]) / (€[(ta.price + COALESCE(ta.service, 0))])), {1}) " +
                "                    ELSE " +
                "                         (€[(COALESCE(-ta.discount, 0) + COALESCE(-ta.promotion_discount, 0))])" +
                "                    END" +
                "               ) discount " +
                "FROM transactions t " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
                "INNER JOIN articles a ON a.id = ta.article_id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                " " +
                "LEFT JOIN vats v ON (v.id = ta.vat_id) " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                "LEFT JOIN groups g ON g.id = a.group_{5}_id " +
                "LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {3}) " +
                "LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {4}) " +
                "LEFT JOIN vats pav ON pav.id = shops.prepay_article_vat_id " +
                "       {0} " +
                "       AND (ta.vat_id <> pav.id) " +
                "        AND ta.taxable_amount IS NOT NULL " +
                "       AND (COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) - COALESCE(ta.taxable_amount, 0)) <> 0 " +
                "        AND ta.delete_operator_id IS NULL " +
                "       AND ta.causal_operator_id IS NULL " +
                "    GROUP BY g.code, COALESCE(lg1.description, lg2.description, g.description), pav.vat_percent, pav.code " +
                "    UNION ALL " +
                "   SELECT '-1' group_code, " +
                "     {2} group_description,     " +
                "     COALESCE(v.vat_percent, -1) vat_percent,     " +
                "     COALESCE(CAST(v.code AS VARCHAR(20)), '-1') vat_code,     " +
                "     COUNT(tp.amount) sum_quantity,     " +
                "     SUM(€[tp.amount]) gross_amount,     " +
                "     0 discount   " +
                "   FROM     " +
                "     transactions t    " +
                "    INNER JOIN customers c ON c.card_num = t.card_num AND c.prepay_mode = " + 1.ToString() + " " +
                "     LEFT JOIN transaction_causals tcau ON tcau.ID = t.transaction_causal_id    " +
                "    JOIN shops ON shops.ID = t.shop_id    " +
                "    JOIN trans_payments tp ON tp.transaction_id = t.id     " +
                "     LEFT JOIN vats v ON v.ID = shops.PREPAY_RECHARGE_VAT_ID  " +
                "  {0}     " +
                "     AND tp.is_prepayment = 1     " +
                "     AND tp.voucher_id is null   " +
                "   GROUP by v.code, v.vat_percent      " +
                "      ) vat_table " +
                " GROUP BY group_code, group_description, vat_percent, vat_code"
                 , Filters, 12, SqlHelper.Quote(Trl.TL("Prepay Payment Group", ReportLanguage)), Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID, group);
            else
                tmpQuery = string.Format("SELECT null dummy,g.code group_code,COALESCE(lg1.description, lg2.description, g.description) group_description,ta.vat_percent vat_percent,v.code vat_code,SUM(CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) sum_quantity,SUM(€[ta.price]) gross_amount,SUM(€[COALESCE(ta.TAXABLE_AMOUNT, ta.price)]) taxable_amount,SUM(€[(COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0))]) discount,NULL vat_amount, NULL group_percent,NULL discount_percent,NULL gross_discount_percent FROM shops, transactions t INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) INNER JOIN articles a ON (a.id = ta.article_id) LEFT JOIN vats v ON (v.id = ta.vat_id) LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) LEFT JOIN groups g ON (g.id = a.group_{0}_id) LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {1}) LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {2}) INNER JOIN measure_units mu ON a.measure_unit_id = mu.id " + Filters + "AND ta.delete_operator_id IS null AND ta.causal_operator_id IS null GROUP BY g.code, COALESCE(lg1.description, lg2.description, g.description), ta.vat_percent, v.code ORDER BY g.code, ta.vat_percent "
                   , group, Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);
            // Both branches pass through the same post-processing with "t" as the transaction
            // alias.
            return this.ApplyChangeRatio(tmpQuery, "t");
        }

        /// <summary>
        /// Turns the numeric group-by selection into a lower-case letter by offsetting from
        /// character code 97: 1 gives 'a', 2 gives 'b', 3 gives 'c'.
        /// </summary>
        private char GroupBy()
        {
            // Convert.ToInt16 returns 0 for a null DbValue, which yields '`' rather than a letter;
            // a value above 26 yields characters past 'z'.
            Int16 i = System.Convert.ToInt16(cbGroupBy.DbValue);
            return (char)(97 + i - 1);
        }

        /// <summary>
        /// True only when the system country is GB or NL. CreateVATsQuery then takes its non-prepay
        /// totals from trans_vats, where VAT and net amounts are stored, instead of deriving gross
        /// amounts from article lines.
        /// </summary>
        private bool VatToResume
        {
            get
            {
                // Reads the system parameters once for each comparison.
                return (QUAVORIX.Admin.Admin.GetSystemParameters().Country == DbSystemParameters.CountryCodes.GB) || (QUAVORIX.Admin.Admin.GetSystemParameters().Country == DbSystemParameters.CountryCodes.NL);
            }
        }

        /// <summary>
        /// Takes an amount expression (usually a column name) and returns a CASE statement
        /// suitable to test if an article line has a certain causal type.
        /// </summary>
        /// <param name="SQLAmountExpr">The actual expression of the amount to use for summing.</param>
        /// <param name="aliasArticleCausals">The alias used in the query for the article_causals table.</param>
        /// <param name="causalType">The causal type to filter for.</param>
        /// <returns>The SQL statement for checking the article causal type.</returns>
        private string SQLExprAmountForArticleCausalType(string SQLAmountExpr, string aliasArticleCausals, DbArticleCausal.Types causalType)
        {
            // Example: ("ta.price", "ac", Offer) yields "CASE WHEN ac.causal_type = N THEN
            // ta.price ELSE 0 END " with N the enum's integer value. When ac comes from a LEFT
            // JOIN with no match, causal_type is NULL, the test is not true and the line
            // contributes 0. The trailing space lets the caller append the column alias directly.
            return "CASE WHEN " + aliasArticleCausals + ".causal_type = " + ((int)causalType).ToString() + " THEN " + SQLAmountExpr + " ELSE 0 END ";
        }


        /// <summary>
        /// Returns the VAT subreport query, with one row per VAT code, description and rate, and
        /// per bookkeeping date as well when detailByDate is true. gross_amount_offered and
        /// gross_amount_discarded isolate lines whose article causal is Offer or Discard. The
        /// vat_amount and net_amount columns are summed only on the VatToResume path; the other
        /// paths return them as NULL.
        /// </summary>
        private string CreateVATsQuery(bool detailByDate)
        {
            string tmpQuery;
            // Prepay mode takes priority over VatToResume; a GB or NL system in prepay mode still
            // uses this first branch.
            if (CustomersForm.UsePrepayMode)
            {
                // Constructing the query for Vats, taking into account the prepayment mode.

                // Amount to use, depending on whether a taxable amount is set.
                string taxableAmountCondition = "CASE WHEN ta.taxable_amount IS NULL THEN " +
                    "\t\t\t\t€[(COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) + COALESCE(ta.service,0))]" +
                    " ELSE €[ta.taxable_amount] END";
                // Branch one takes every non-deleted article line at its own VAT, using the
                // taxable amount when set. Branch two adds the remainder price + discount +
                // promotion - taxable_amount at the shop's prepay article VAT, but only for lines
                // whose VAT is not already that one. Example: price 10, discount -1, taxable 6
                // gives 6 at the line's VAT and 3 at the prepay VAT. Neither branch groups; the
                // outer query does. Here {0} is Filters and {1}/{2} are the language IDs.
                tmpQuery = String.Format("SELECT NULL dummy, " +
                    (detailByDate ? " bookkeeping_date, " : "") +
                    "SUM(gross_amount) gross_amount, " +
                    "SUM(gross_amount_offered) gross_amount_offered, " +
                    "SUM(gross_amount_discarded) gross_amount_discarded, " +
                    "NULL vat_amount, " +
                    "NULL net_amount, " +
                    "NULL vat_amount_offered, " +
                    "NULL net_amount_offered, " +
                    "NULL vat_amount_discarded, " +
                    "NULL net_amount_discarded, " +
                    "vat_percent, " +
                    "vat_description, " +
                    "vat_code " +
                    "FROM (" +
                    "SELECT " +
                        (detailByDate ? " t.bookkeeping_date, " : "") +
                        taxableAmountCondition + " gross_amount, " +
                        SQLExprAmountForArticleCausalType(taxableAmountCondition, "ac", DbArticleCausal.Types.Offer) + " gross_amount_offered, " +
                        SQLExprAmountForArticleCausalType(taxableAmountCondition, "ac", DbArticleCausal.Types.Discard) + " gross_amount_discarded, " +
                        "ta.vat_percent as vat_percent, " +
                        "COALESCE(lv1.description, lv2.description, v.description) AS vat_description, v.code as vat_code " +
                        "FROM transactions t " +
                        " LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                        "INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) " +
                        "LEFT JOIN article_causals ac ON (ac.id = ta.causal_id) " +
                        "INNER JOIN articles a ON a.id = ta.article_id " +
                        "INNER JOIN vats v on (ta.vat_id = v.id) " +
                        "INNER JOIN shops on (t.shop_id = shops.id) " +
                        "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {1}) " +
                        "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {2}) " +
                        "	{0} " +
                        " AND ta.delete_operator_id IS NULL " +
                    "UNION ALL " +
                    "SELECT " +
                        (detailByDate ? " t.bookkeeping_date, " : "") +
                        "€[(COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) - COALESCE(ta.taxable_amount, 0))] gross_amount, " +
                        "0 gross_amount_offered, " +
                        "0 gross_amount_discarded, " +
                        "v.vat_percent as vat_percent, " +
                        "COALESCE(lv1.description, lv2.description, v.description) AS vat_description, " +
                        "v.code as vat_code " +
                        "FROM transactions t " +
                        " LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                        "INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) " +
                        "INNER JOIN articles a ON (a.id = ta.article_id) " +
                        "INNER JOIN shops ON (t.shop_id = shops.id) " +
                        "INNER JOIN vats v ON (shops.prepay_article_vat_id = v.id) " +
                        "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {1}) " +
                        "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {2}) " +
                        "	{0} " +
                        "AND ta.delete_operator_id IS NULL " +
                        "AND ta.taxable_amount IS NOT NULL " +
                        "AND (COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) - " +
                        " COALESCE(ta.taxable_amount, 0)) <> 0 AND ta.vat_id <> shops.prepay_article_vat_id "
                        , Filters, Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);

                // Adding the query for vats recharge
                tmpQuery += String.Format("UNION ALL SELECT " +
                    (detailByDate ? "t.bookkeeping_date, " : "") +
                    "SUM(€[tp.amount]) gross_amount, " +
                    "0 gross_amount_offered, " +
                    "0 gross_amount_discarded, " +
                    "COALESCE(v.vat_percent, -1 ) as vat_percent, " +
                    "COALESCE(lv1.description, lv2.description, v.description) AS vat_description, " +
                    "v.code as vat_code " +
                    "FROM shops " +
                    "INNER JOIN transactions t ON (shops.id=t.shop_id) " +
                    "INNER JOIN trans_payments tp ON (t.id = tp.transaction_id) AND tp.voucher_id is null AND tp.is_prepayment = 1 " +
                    "INNER JOIN trans_cards tc ON tc.transaction_id = t.id AND tc.prepay_mode =" + 1.ToString() + " " +
                    "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                    "LEFT JOIN vats v ON (v.id = shops.prepay_recharge_vat_id) " +
                    "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {0}) " +
                    "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {1}) " +
                     Filters +
                    "GROUP BY t.bookkeeping_date, v.code, COALESCE(lv1.description, lv2.description, v.description), COALESCE(v.vat_percent, -1 ) " +
                    ") vat_table ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);

                // Adding the GROUP BY and order section
                tmpQuery += "GROUP BY ";
                // bookkeeping_date may appear in the outer GROUP BY and ORDER BY only when
                // detailByDate added it to every inner SELECT; otherwise vat_table has no such
                // column. The recharge branch groups by t.bookkeeping_date even when the date is
                // not selected, which can give several rows per VAT there. This outer GROUP BY
                // merges them again, so the totals stay per VAT.
                tmpQuery += detailByDate ? " bookkeeping_date,"  : "";
                tmpQuery += "vat_code, vat_description, vat_percent ";
                tmpQuery += "ORDER BY ";
                // The trailing comma after the date joins it to the vat_code list that follows.
                tmpQuery += detailByDate ? " bookkeeping_date,": "";
                tmpQuery += "vat_code, vat_percent";
            }
            else
            if (VatToResume)
            {
                // Sums the stored trans_vats figures per VAT. trans_vats is comma-joined and tied
                // to t only by "AND tv.transaction_id=t.id" placed right after Filters, so Filters
                // must end in a condition that AND can extend. Offered and discarded gross are
                // fixed at 0, and the language IDs are concatenated as text rather than formatted
                // in.
                tmpQuery = "SELECT null dummy," +
                (detailByDate ? " t.bookkeeping_date," : "") +
                "v.code vat_code, COALESCE(lv1.description, lv2.description, v.description) vat_description, tv.vat_percent vat_percent, SUM(€[tv.gross_amount]) gross_amount, 0 gross_amount_offered, " +
                "0 gross_amount_discarded, " +
                "SUM(€[tv.vat_amount]) vat_amount, SUM(€[tv.net_amount]) net_amount, NULL vat_amount_offered, NULL net_amount_offered, NULL vat_amount_discarded, NULL net_amount_discarded " +
                "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id, trans_vats tv LEFT JOIN vats v ON (v.id = tv.vat_id) LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = " + Trl.LanguageCodeToHash(ReportLanguage).ToString() + ") LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ") " + Filters +
                "AND tv.transaction_id=t.id GROUP BY " +
                (detailByDate ? " t.bookkeeping_date," : "") +
                "v.code, COALESCE(lv1.description, lv2.description, v.description), tv.vat_percent ";
                // Orders by date when detailed, then by VAT code and rate.
                tmpQuery += "ORDER BY " +
                (detailByDate ? " t.bookkeeping_date," : "") +
                "v.code, tv.vat_percent";
            }
            else
            {
                // first part normal vats
                string querySale = "SELECT null dummy," +
                        (detailByDate ? " t.bookkeeping_date," : "") +
                        "v.code as vat_code, COALESCE(lv1.description, lv2.description, v.description) AS vat_description, " +
                        "ta.vat_percent as vat_percent," +
                        "SUM(CASE WHEN ta.taxable_amount IS NULL THEN " +
                        " €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] " +
                        "  ELSE €[ta.taxable_amount] END) gross_amount," +
                        "SUM(" + SQLExprAmountForArticleCausalType("CASE WHEN ta.taxable_amount IS NULL THEN " +
                        " €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] " +
                        "  ELSE €[ta.taxable_amount] END", "ac", DbArticleCausal.Types.Offer) + ") gross_amount_offered," +
                        "SUM(" + SQLExprAmountForArticleCausalType("CASE WHEN ta.taxable_amount IS NULL THEN " +
                        " €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] " +
                        "  ELSE €[ta.taxable_amount] END", "ac", DbArticleCausal.Types.Discard) + ") gross_amount_discarded," +
                        "NULL vat_amount,NULL net_amount, NULL vat_amount_offered, NULL net_amount_offered, NULL vat_amount_discarded, NULL net_amount_discarded " +
                        "FROM transactions t JOIN shops on shops.id = t.shop_id JOIN trans_articles ta ON (t.id = ta.transaction_id) LEFT JOIN vats v ON (v.id = ta.vat_id) " +
                        "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = " + Trl.LanguageCodeToHash(ReportLanguage).ToString() + ") " +
                        "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ") " +
                        "LEFT JOIN article_causals ac ON (ac.id = ta.causal_id) " +
                        "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " + Filters +
                        "AND ta.delete_operator_id IS NULL AND COALESCE(ac.in_vat_report, 1) = 1 " +
                        "GROUP BY " + (detailByDate ? " t.bookkeeping_date," : "") +
                        "v.code, coalesce(lv1.description, lv2.description, v.description), ta.vat_percent";

                // second part vat of prepay
                string queryPrepay = "SELECT null dummy," +
                        (detailByDate ? " t.bookkeeping_date," : "") +
                        "v.code as vat_code, CASE WHEN v.code IS NOT NULL THEN COALESCE(lv1.description, lv2.description, v.description) ELSE " + SqlHelper.Quote(Trl.TL("Vat not assigned", ReportLanguage)) + " END AS vat_description, " +
                        " 0 as vat_percent," +
                        "SUM( €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0) - COALESCE(ta.taxable_amount,0))] ) gross_amount," +
                        "0 as gross_amount_offered,0 as gross_amount_discarded," +
                        "NULL vat_amount,NULL net_amount, NULL vat_amount_offered, NULL net_amount_offered, NULL vat_amount_discarded, NULL net_amount_discarded " +
                        "FROM transactions t " +
                        " JOIN shops on shops.id = t.shop_id JOIN trans_articles ta ON (t.id = ta.transaction_id) LEFT JOIN vats v ON (v.id = shops.prepay_article_vat_id) " +
                        "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = " + Trl.LanguageCodeToHash(ReportLanguage).ToString() + ") " +
                        "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ") " +
                        "LEFT JOIN article_causals ac ON (ac.id = ta.causal_id) " +
                        "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " + Filters +
                        "AND ta.delete_operator_id IS NULL " +
                        "AND ta.taxable_amount IS NOT NULL " +
                        "AND COALESCE(ac.in_vat_report, 1) = 1 " +
                        "GROUP BY " + (detailByDate ? " t.bookkeeping_date," : "") +
                        "v.code, coalesce(lv1.description, lv2.description, v.description)";

                // order the union of both queries above

                string orderBy = "";
                orderBy += detailByDate ? " x.bookkeeping_date," : "";
                // The CASE sorts rows with a NULL vat_code after all coded rows, then by code and
                // rate. Prepay rows whose shop has no prepay article VAT therefore come last,
                // under the "Vat not assigned" label.
                orderBy += " (case " +
                        " when x.vat_code is null " +
                        "then 1 " +
                        "else 0 " +
                        "end), " +
                        "x.vat_code, x.vat_percent";

                // querySale and queryPrepay list the same columns in the same order because UNION
                // ALL matches columns by position. Wrapping them as x lets a single ORDER BY cover
                // both. In querySale and queryPrepay a line without an article causal passes the
                // COALESCE(ac.in_vat_report, 1) = 1 test, so only causals flagged out are
                // excluded. queryPrepay puts its part at rate 0 under the shop's prepay article
                // VAT.
                tmpQuery = "SELECT x.* from ("
                        + querySale
                        + " union all "
                        + queryPrepay
                        + ") x order by " + orderBy;
            }

            // Every VAT path, including the trans_vats one, ends in the same post-processing with
            // alias "t".
            return this.ApplyChangeRatio(tmpQuery, "t");
        }

        /// <summary>
        /// Counts and sums payments per credit card. commission and net amount are returned as 0.
        /// </summary>
        private string CreateCreditCardsQuery()
        {
            string tmpQuery;
            // cc is comma-joined and matched only by "AND cc.id=tp.credit_card_id" after Filters.
            // Payment rows without a credit card, and transactions without payments, drop out
            // despite the LEFT JOIN. count(*) counts payment rows, so a transaction paid with two
            // card payments of the same card counts twice.
            tmpQuery = "SELECT NULL dummy,cc.code creditcard_code,cc.description creditcard_description,count(*) num_transactions,sum(€[tp.amount]) sum_amounts,cc.commission_percent creditcard_commission_percent,0 creditcard_commission,0 creditcard_net_amount " +
                       "FROM shops, credit_cards cc,\n" +
                       "transactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id \n" +
                       "LEFT JOIN trans_payments tp ON tp.transaction_id=t.id \n" +
                       "LEFT JOIN payments p ON p.id=tp.payment_id \n" +
                     Filters + "AND cc.id=tp.credit_card_id GROUP BY cc.code,cc.description, cc.commission_percent ORDER BY cc.code ";
            // The summed tp.amount carries the €[...] marker and goes through ApplyChangeRatio
            // like the other payment queries.
            return this.ApplyChangeRatio(tmpQuery, "t");
        }
        /// <summary>
        /// Sums voucher payments per voucher code and localized description. The inner joins to
        /// trans_payments and vouchers keep only payment rows that carry a voucher.
        /// </summary>
        private string CreateVouchersQuery()
        {
            // num_transactions is the total voucher_quantity rather than a row count, and it
            // becomes 0 when every quantity in the group is NULL. Here {0} is the report language
            // hash and {1} the main multilanguage language ID, with the main language as the
            // description fallback before vc.description.
            string tmpQuery = string.Format("SELECT NULL dummy, vc.code voucher_code, COALESCE(lv1.description, lv2.description, vc.description) voucher_description, COALESCE(sum(tp.voucher_quantity), 0) num_transactions, SUM(€[COALESCE(tp.amount, 0)]) sum_amounts " +
                      "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) INNER JOIN trans_payments tp ON (tp.transaction_id = t.id) INNER JOIN vouchers vc ON (vc.id = tp.voucher_id) " +
                      "LEFT JOIN lan_vouchers lv1 ON (lv1.parent_id = vc.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {0}) " +
                      "LEFT JOIN lan_vouchers lv2 ON (lv2.parent_id = vc.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {1}) " +
                      "LEFT JOIN payments p ON (p.id = tp.payment_id) " +
                      Filters + "GROUP BY vc.code, COALESCE(lv1.description, lv2.description, vc.description) ORDER BY vc.code ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);

            // Returned through the same alias "t" post-processing.
            return this.ApplyChangeRatio(tmpQuery, "t");
        }
        /// <summary>
        /// Sums digital payments per digital payment code and localized description. The inner join
        /// on digital_payment_id keeps only payment rows with a digital method.
        /// </summary>
        private string CreateDigitalsQuery()
        {
            // COUNT(*) counts payment rows per digital method, not distinct transactions. A NULL
            // tp.amount adds 0 to sum_amounts.
            string tmpQuery = string.Format("SELECT NULL dummy, dd.code digital_code, COALESCE(lv1.description, lv2.description, dd.description) digital_description, COUNT(*) num_transactions, SUM(€[COALESCE(tp.amount, 0)]) sum_amounts " +
                      "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) INNER JOIN trans_payments tp ON (tp.transaction_id = t.id) INNER JOIN digital_payments dd ON (dd.id = tp.digital_payment_id) " +
                      "LEFT JOIN lan_digital_payments lv1 ON (lv1.parent_id = dd.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {0}) " +
                      "LEFT JOIN lan_digital_payments lv2 ON (lv2.parent_id = dd.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {1}) " +
                      "LEFT JOIN payments p ON (p.id = tp.payment_id) " +
                      Filters + "GROUP BY dd.code, COALESCE(lv1.description, lv2.description, dd.description) ORDER BY dd.code ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);

            return this.ApplyChangeRatio(tmpQuery, "t");
        }

        /// <summary>
        /// Totals payments per currency, both in the payment currency (currency_amount) and in
        /// local value (tp.amount). The inner join on currency_id keeps only payment rows with a
        /// currency.
        /// </summary>
        private string CreateCurrenciesQuery()
        {
            // Neither sum carries the €[...] marker. string.Format is called with no arguments, so
            // the text is used as built, including whatever Filters contains.
            string tmpQuery = string.Format(
                      "SELECT NULL dummy, cu.code currency_code, cu.description currency_description, SUM(tp.currency_amount) currency_amount, SUM(tp.amount) local_currency_value " +
                      "FROM shops, transactions t INNER JOIN trans_payments tp ON (tp.transaction_id = t.id) LEFT JOIN payments p ON (p.id = tp.payment_id) INNER JOIN currencies cu ON (cu.id = tp.currency_id) LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                      Filters +
                      "GROUP BY cu.code, cu.description ORDER BY cu.code ");

            // Unlike the other builders, this one returns without ApplyChangeRatio.
            return tmpQuery;
        }

        /// <summary>
        /// Totals payments per payment method code and localized description. It has no dummy
        /// column, unlike most other subreport queries here.
        /// </summary>
        private string CreatePaymentQuery()
        {
            // tp is inner-joined, so transactions without payments are excluded. p is a LEFT JOIN,
            // so payment rows with no matching method still appear, grouped under a NULL code.
            // COUNT(tp.transaction_id) counts payment rows, so one transaction with two payments
            // of the same method counts twice.
            string tmpQuery = string.Format("SELECT p.code payment_code, COALESCE(lp1.description, lp2.description, p.description) payment_description, SUM(€[tp.amount]) amount, COUNT(tp.transaction_id) num_of_payment " +
                       "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                       "JOIN trans_payments tp ON (tp.transaction_id = t.id) LEFT JOIN payments p ON (p.id = tp.payment_id) " +
                       "LEFT JOIN lan_payments lp1 ON (lp1.parent_id = p.id AND lp1.field_name = 'DESCRIPTION' AND lp1.language_id = {0}) " +
                       "LEFT JOIN lan_payments lp2 ON (lp2.parent_id = p.id AND lp2.field_name = 'DESCRIPTION' AND lp2.language_id = {1}) " +
                     Filters + "GROUP BY p.code, COALESCE(lp1.description, lp2.description, p.description) ORDER BY p.code ", Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);
            // Returned through the same alias "t" post-processing.
            return this.ApplyChangeRatio(tmpQuery, "t");
        }


        /// <summary>
        /// Totals payments per payment type; payment_type_description is always NULL in the result.
        /// </summary>
        private string CreatePaymentTypeQuery()
        {
            // tp is a LEFT JOIN here, so a transaction without payments still yields a row. That
            // row falls in the NULL payment_type group with a NULL amount, and it adds 0 to the
            // count because COUNT over tp.transaction_id skips NULLs.
            string tmpQuery = "SELECT p.payment_type,null payment_type_description,SUM(€[tp.amount]) amount, count(tp.transaction_id) num_of_payment FROM shops, transactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id LEFT JOIN trans_payments tp ON tp.transaction_id=t.id \n" +
                       "LEFT JOIN payments p ON p.id=tp.payment_id \n" +
                     Filters + "GROUP BY p.payment_type ORDER BY p.payment_type ";
            // Returned through the same alias "t" post-processing as the other payment queries.
            return this.ApplyChangeRatio(tmpQuery, "t");
        }

        #endregion

    }
}
