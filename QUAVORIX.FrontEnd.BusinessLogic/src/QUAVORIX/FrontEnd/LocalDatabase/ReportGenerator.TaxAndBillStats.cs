/*
 * Builds the SQL text for the tax, VAT, subsidy, service-charge, bill-count, deletion and reversal
 * statistics of a report, returning each query as a pair of a section key and its SQL string.
 * Nothing is run here; each method only concatenates text. Most methods write a SELECT over
 * transactions and related tables, append the shared date, till, shop and operator conditions from
 * TransFilter or TransBaseFilter, and then add their own join conditions, grouping and ordering.
 * GetStatAdditionalInfo writes its own date, till, shop and operator conditions instead.
 * Descriptions come from the lan_* tables for operatorLanguageID, falling back to the base
 * description columns.
 */
#region

using System;
using System.Collections.Generic;
using QUAVORIX.DbHelper;

#endregion

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class ReportGenerator
    {
        #region TemplateView

        /// <summary>
        /// Returns the "StatSubsidies" query, with one row per subsidy that sums num_subsidies,
        /// subsidy_amount and fixed_share over the filtered transactions.
        /// </summary>
        private KeyValuePair<string, string> GetStatSubsidies(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // trans_subsidies and subsidies enter as comma joins, so only the conditions appended
            // after the filter link them to t and to each other. Without those conditions, every
            // subsidy row would pair with every transaction. The description is the lan_subsidies
            // text for operatorLanguageID when such a row exists, and otherwise
            // subsidies.description. f_fixed_share reads 0 instead of NULL when no row has a fixed
            // share.
            string sqlStatSubsidies =
                $"SELECT s.code subsidy_code, COALESCE(ls.description, s.description) subsidy_desc,"
                + "SUM(ts.num_subsidies) num_pass, SUM(ts.subsidy_amount) sum_amounts,COALESCE(SUM(ts.fixed_share),0) f_fixed_share "
                + "FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id , "
                +
                $"trans_subsidies ts, subsidies s LEFT JOIN lan_subsidies ls ON ls.parent_id=s.id AND ls.field_name='DESCRIPTION' AND ls.language_id={operatorLanguageID} ";
            sqlStatSubsidies += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            // These conditions start with AND so they follow the filter's own conditions.
            // ls.description is grouped because it is selected through COALESCE.
            sqlStatSubsidies +=
                "AND ts.transaction_id = t.id AND s.id = ts.subsidy_id "
                + " GROUP by s.code, s.description, ls.description  ORDER BY s.code";

            return new KeyValuePair<string, string>("StatSubsidies", sqlStatSubsidies);
        }

        /// <summary>
        /// Returns the "StatVats" query: VAT totals per rate, taken from the print-document
        /// helper's transaction VAT selects and re-aggregated by an outer query.
        /// </summary>
        private KeyValuePair<string, string> GetStatVats(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // The outer column list fixes what every inner branch must return, in this order and
            // number, because UNION ALL matches columns by position.
            string sqlStatVats =
                "SELECT vat_id, vat_code, vat_description, f_vat_percent, i_taxes_included, SUM(gross_amount) gross_amount, SUM(gross_negative_amount) "
                + "gross_negative_amount, transaction_printed, printed FROM ( ";
            var helper = BL.TemplateHelper.PrintDocTypeHelper;
            string filter = TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);
            // The helper is called with 0 and with the shop's VATExemptionID, and both calls get
            // the same filter. UNION ALL keeps identical rows from both branches, so equal amounts
            // are added together later instead of being merged away by duplicate removal.
            sqlStatVats += helper.SelectTransactionVatsBillsSql(0, filter) + " UNION ALL " + helper.SelectTransactionVatsBillsSql(BL.DB.Shop.VATExemptionID, filter);
            //[PREPAY]
            if (BL.PPM.UsePrepayCountrySpecialRules)
            {
                // This branch is added only under the country prepay rules. It sums prepayment
                // payments that have no voucher, for transactions with a trans_cards row of
                // prepay_mode 1, and reports them all under the shop's PrepayRechargeVatID. When
                // no vats row has that id, the LEFT JOIN yields nulls, so the row shows vat_id -1,
                // vat_code '-1' and percent -1. gross_negative_amount is 0 and both printed
                // columns are 'yes'.
                sqlStatVats +=
                    $" UNION ALL SELECT COALESCE(v.id, -1) vat_id, COALESCE(CAST(v.code AS VARCHAR(20)), '-1') vat_code,"
                    + $" COALESCE(vo.description, v.notes, lv.description, v.description) vat_description, COALESCE(v.vat_percent, -1) f_vat_percent, "
                    + $"CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included, "
                    + "SUM(tp.amount) gross_amount,0 gross_negative_amount,'yes' transaction_printed,'yes' printed "
                    + $"FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id INNER JOIN trans_cards tc "
                    + $"ON tc.transaction_id = t.id AND tc.prepay_mode = {1.ToString()} "
                    + "INNER JOIN trans_payments tp ON t.id = tp.transaction_id AND tp.is_prepayment = 1 AND tp.voucher_id is null "
                    + $"LEFT JOIN vats v ON v.id = {BL.DB.Shop.PrepayRechargeVatID} LEFT JOIN vat_overrides vo ON vo.vat_id=v.id and vo.country={(int)BL.DB.SystemParameters.Country} LEFT JOIN lan_vats lv ON "
                    + $"lv.parent_id=v.id AND lv.field_name='DESCRIPTION' AND lv.language_id={operatorLanguageID} ";
                sqlStatVats += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                    operatorID);
                // The GROUP BY repeats each non-aggregated select expression word for word, as a
                // grouped SELECT requires.
                sqlStatVats +=
                    $"GROUP BY COALESCE(v.id, -1), COALESCE(CAST(v.code AS VARCHAR(20)), '-1'), COALESCE(vo.description, v.notes, lv.description, v.description), "
                    + "COALESCE(v.vat_percent, -1), CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END";
            }
            // The outer GROUP BY merges rows from different branches that share rate, flag and
            // print columns. Ordering by f_vat_percent puts any -1 rows before non-negative
            // percentages. Within one percentage, i_taxes_included 0 comes before 1.
            sqlStatVats +=
                ") vat_table GROUP BY vat_id, vat_code, vat_description, f_vat_percent, i_taxes_included, transaction_printed, printed "
                + "ORDER BY f_vat_percent, i_taxes_included";
            return new KeyValuePair<string, string>("StatVats", sqlStatVats);
        }


        /// <summary>
        /// Returns the "StatResumedVats" query: per-VAT totals read directly from trans_vats, with
        /// gross, net and VAT sums and no print-state columns.
        /// </summary>
        private KeyValuePair<string, string> GetStatResumedVats(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // i_taxes_included is 1 when the transaction has neither tax_amount nor
            // tax_exempt_code, and 0 otherwise. Net and VAT amounts count as 0 when null. Gross is
            // summed as stored, so a group whose gross values are all null shows NULL.
            string sqlResumedStatVats =
                "SELECT COALESCE(tv.vat_id, -1) vat_id, COALESCE(CAST(v.code AS VARCHAR(20)), '-1') vat_code, COALESCE(vo.description, v.notes, lv.description, v.description) vat_description, "
                + "COALESCE(tv.vat_percent, -1) f_vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included, "
                + $"SUM(tv.gross_amount) gross_amount, SUM(COALESCE(tv.net_amount,0)) net_amount, SUM(COALESCE(tv.vat_amount,0)) vat_amount "
                + $" FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id , trans_vats tv LEFT JOIN vats v ON v.id = tv.vat_id LEFT JOIN vat_overrides vo ON vo.vat_id=v.id and vo.country={(int)BL.DB.SystemParameters.Country} LEFT JOIN lan_vats lv ON lv.parent_id=v.id AND lv.field_name='DESCRIPTION' AND lv.language_id={operatorLanguageID} ";
            sqlResumedStatVats += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            // Deleted transactions are left out. The grouping uses the raw columns instead of the
            // COALESCE expressions, and select expressions built only from grouped columns remain
            // valid. For example, two rows with a null tv.vat_id fall into one group and show
            // vat_id -1.
            sqlResumedStatVats +=
                "AND tv.transaction_id = t.id AND t.delete_operator_id IS NULL GROUP BY tv.vat_id, COALESCE(CAST(v.code AS VARCHAR(20)), '-1'), v.description, v.notes, tv.vat_percent, "
                + "CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END, lv.description, vo.description "
                + "ORDER BY tv.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END";
            return new KeyValuePair<string, string>("StatResumedVats", sqlResumedStatVats);
        }

        /// <summary>
        /// Returns the "StatTaxes" query, with totals per trans_taxes VAT or manual tax and per tax
        /// percent. Code and description come from whichever of vats or manual_taxes matches.
        /// vat_overrides is not consulted here.
        /// </summary>
        private KeyValuePair<string, string> GetStatTaxes(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // Both codes are cast to VARCHAR(20) so that COALESCE receives one type. The VAT code
            // wins when a vats row exists. The description tries VAT notes, the VAT language text
            // and the VAT description, then the manual-tax language text and the manual-tax
            // description.
            string sqlStatTaxes =
                "SELECT tt.vat_id vat_id, tt.manual_tax_id manual_tax_id, COALESCE(CAST(v.code AS VARCHAR(20)),CAST(tax.code AS VARCHAR(20))) tax_code, COALESCE(v.notes, lv.description, v.description, lt.description, tax.description) tax_description, "
                + $"tt.tax_percent tax_percent, SUM(tt.taxable_amount) taxable_amount, SUM(tt.manual_tax_amount) manual_tax_amount, SUM(tt.manual_tax_qty) manual_tax_quantity "
                + $" FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id , "
                + "trans_taxes tt LEFT JOIN vats v ON v.id = tt.vat_id LEFT JOIN lan_vats lv ON lv.parent_id=v.id AND lv.field_name='DESCRIPTION' AND lv.language_id="
                + operatorLanguageID + " "
                + "LEFT JOIN manual_taxes tax ON tax.id = tt.manual_tax_id LEFT JOIN lan_manual_taxes lt ON lt.parent_id=tax.id AND lt.field_name='DESCRIPTION' AND lt.language_id="
                + operatorLanguageID + " ";
            sqlStatTaxes += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            // The first and fifth conditions together reduce to tax_amount IS NOT NULL AND
            // tax_exempt_code IS NULL. A transaction with tax_amount 5 and no exemption code is
            // kept. One with any exemption code is dropped. There is no ORDER BY, so the database
            // decides the row order.
            sqlStatTaxes +=
                "AND NOT(t.tax_amount IS NULL AND t.tax_exempt_code IS NULL) AND tt.transaction_id = t.id AND t.delete_operator_id IS NULL AND t.tax_exempt_code IS NULL GROUP BY tt.vat_id, tt.manual_tax_id, "
                + "COALESCE(CAST(v.code AS VARCHAR(20)),CAST(tax.code AS VARCHAR(20))), COALESCE(v.notes, lv.description, v.description, lt.description, tax.description), tt.tax_percent ";
            return new KeyValuePair<string, string>("StatTaxes", sqlStatTaxes);
        }


        /// <summary>
        /// Returns the "StatService" query, with service-charge totals per shop service type,
        /// service percent, VAT percent and tax flag. No language id is taken because no
        /// description is selected.
        /// </summary>
        private KeyValuePair<string, string> GetStatService(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID)
        {
            // gross_amount uses taxable_amount when it is present, and otherwise price plus
            // discount plus promotion_discount, with null discounts counted as 0. Example:
            // taxable_amount NULL, price 10.00, discount NULL and promotion_discount 0.50 give
            // 10.50.
            string statServices =
                "SELECT s.service_type service_type, ta.service_percent service_percent, COALESCE(ta.vat_percent, -1) f_vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END i_taxes_included, "
                +
                "SUM(COALESCE(ta.taxable_amount, ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))) gross_amount, SUM(COALESCE(ta.service, 0)) service_amount "
                + $"FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id , "
                + $"trans_articles ta, shops s ";
            statServices += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            // Shops join through t.shop_id, and only shops with a non-zero service_type count.
            // Article lines that are deleted or carry a causal_operator_id are excluded. Lines
            // with a null or zero service never form a row, so a combination without service is
            // absent instead of shown as zero.
            statServices +=
                "AND ta.transaction_id = t.id AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL  AND s.id = t.shop_id AND s.service_type <> 0 AND ta.service IS NOT NULL AND ta.service <> 0 GROUP by s.service_type, ta.service_percent, ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END ORDER BY s.service_type, ta.service_percent, ta.vat_percent, CASE WHEN t.tax_amount IS NULL AND t.tax_exempt_code IS NULL THEN 1 ELSE 0 END ";
            return new KeyValuePair<string, string>("StatService", statServices);
        }


        /// <summary>
        /// Returns a one-row summary built from three sources: activity_log, transactions and
        /// withdrawal_transactions. It applies its own date, till, shop and operator conditions
        /// instead of TransFilter.
        /// </summary>
        private KeyValuePair<string, string> GetStatAdditionalInfo(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID)
        {
            // Each UNION branch fills only its own columns and puts 0 in the rest, and the outer
            // SUMs fold the branches into one row. Example: with no transactions in range, that
            // branch's receipt_amount is NULL, the other branches give 0, and the outer SUM gives
            // 0. Rows from different branches are equal only when all their values are zero or
            // null, so UNION's duplicate removal cannot change any total.
            string sqlStatAdditionalInfo =
                $"SELECT SUM(totals.cash_drawer_openings) cash_drawer_openings, SUM(totals.with_drawer_openings) "
                +
                $"with_drawer_openings, SUM(totals.receipt_count) receipt_count, SUM(totals.reprint_receipt_count) reprint_receipt_count, "
                +
                $"SUM(totals.reprint_receipt_amount) reprint_receipt_amount, SUM(totals.receipt_amount) receipt_amount, SUM(totals.training_receipt_count) "
                +
                $"training_receipt_count, SUM(totals.training_receipt_amount) training_receipt_amount, SUM(totals.reduction_count) reduction_count, "
                +
                $"SUM(totals.reduction_amount) reduction_amount, SUM(totals.incomplete_transactions) incomplete_transactions "
                + $"FROM ( "
                + $"SELECT SUM(CASE WHEN (activity_type = 12 OR (activity_type = 6 AND function_code in (1,2))) THEN 1 ELSE 0 END) "
                + $"cash_drawer_openings, 0 with_drawer_openings, 0 receipt_count, 0 reprint_receipt_count, 0 reprint_receipt_amount, 0 receipt_amount, "
                + $"0 training_receipt_count, 0 training_receipt_amount, 0 reduction_count, 0 reduction_amount, SUM(CASE WHEN (activity_type = 3) THEN 1 ELSE 0 END) "
                + $"incomplete_transactions FROM activity_log where activity_timestamp BETWEEN {SqlHelper.TO_DATE(fromDate)} AND {SqlHelper.TO_DATE(toDate)} ";
            // An id of 0 adds no condition, so till, shop and operator narrow the query only when
            // they are non-zero. activity_log is always filtered on activity_timestamp, whatever
            // useBookkeepingDate is, and BETWEEN includes both end dates.
            if (tillID != 0) sqlStatAdditionalInfo += $" AND till_id={tillID} ";
            // activity_log is narrowed to a shop through tills, matching any till whose shop_id
            // equals shopID.
            if (shopID != 0)
                sqlStatAdditionalInfo += $"AND till_id in (select id from tills where shop_id = {shopID}) ";
            if (operatorID != 0) sqlStatAdditionalInfo += $" AND operator_id={operatorID} ";
            // This branch counts non-deleted transactions and sums their total_amount. Only the
            // date, till and shop conditions narrow it.
            sqlStatAdditionalInfo +=
                $" UNION SELECT 0 cash_drawer_openings, 0 with_drawer_openings, count(*) receipt_count, 0 reprint_receipt_count, 0 "
                + $"reprint_receipt_amount, SUM(total_amount) receipt_amount, 0 training_receipt_count, 0 training_receipt_amount, 0 "
                +
                $"reduction_count, 0 reduction_amount, 0 incomplete_transactions FROM transactions t ";
            // useBookkeepingDate chooses bookkeeping_date over trans_date as the range column. The
            // withdrawal branch below makes the same choice against withdrawal_date.
            if (useBookkeepingDate)
                sqlStatAdditionalInfo +=
                    $"WHERE t.bookkeeping_date BETWEEN {SqlHelper.TO_DATE(fromDate)} AND {SqlHelper.TO_DATE(toDate)} ";
            else
                sqlStatAdditionalInfo +=
                    $"WHERE t.trans_date BETWEEN {SqlHelper.TO_DATE(fromDate)} AND {SqlHelper.TO_DATE(toDate)} ";
            if (tillID != 0) sqlStatAdditionalInfo += $" AND t.till_id={tillID} ";
            if (shopID != 0) sqlStatAdditionalInfo += $" AND t.shop_id={shopID} ";
            sqlStatAdditionalInfo += "AND t.delete_operator_id is null ";
            // This branch counts withdrawal_transactions rows that are not deleted, narrowed by
            // date, till and shop.
            sqlStatAdditionalInfo +=
                $" UNION SELECT 0 cash_drawer_openings, COUNT(wt.id) with_drawer_openings, 0 receipt_count, 0 reprint_receipt_count, 0 "
                +
                $"reprint_receipt_amount, 0 receipt_amount, 0 training_receipt_count, 0 training_receipt_amount, 0 reduction_count, 0 reduction_amount"
                + $", 0 incomplete_transactions FROM withdrawal_transactions wt";
            if (useBookkeepingDate)
                sqlStatAdditionalInfo +=
                    $" WHERE wt.bookkeeping_date BETWEEN {SqlHelper.TO_DATE(fromDate)} AND {SqlHelper.TO_DATE(toDate)} ";
            else
                sqlStatAdditionalInfo +=
                    $" WHERE wt.withdrawal_date BETWEEN {SqlHelper.TO_DATE(fromDate)} AND {SqlHelper.TO_DATE(toDate)} ";
            if (tillID != 0) sqlStatAdditionalInfo += $" AND wt.till_id={tillID} ";
            if (shopID != 0) sqlStatAdditionalInfo += $" AND wt.shop_id={shopID} ";
            sqlStatAdditionalInfo += " AND wt.delete_operator_id is null ";
            sqlStatAdditionalInfo += ") totals";
            return new KeyValuePair<string, string>("StatAdditionaInfo", sqlStatAdditionalInfo);
        }


        /// <summary>
        /// Returns the "StatDeletedTrans" query, with one row per deleted transaction: its payment
        /// totals, till code and deleting operator code. The inner join on delete_operator_id keeps
        /// only transactions whose delete operator matches an operators row. The conditions come
        /// from TransBaseFilter.
        /// </summary>
        private KeyValuePair<string, string> GetStatDeleteTrans(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID)
        {
            // A payment with is_prepayment 0 adds to sum_amount. Any other value, NULL included,
            // adds to sum_prepay_amount. A transaction with no payments stays in through the LEFT
            // JOIN, and both of its sums are NULL.
            string sqlStatDeletedTrans =
                "SELECT t.trans_date trans_date,t.delete_timestamp delete_time,SUM(CASE WHEN is_prepayment = 0 THEN tp.amount ELSE 0 END) sum_amount, "
                +
                $"SUM(CASE WHEN is_prepayment = 0 THEN 0 ELSE tp.amount END) sum_prepay_amount, ti.code till_code, o.code delete_op_code, t.trans_num trans_num FROM transactions t JOIN "
                + $"tills ti ON ti.id = t.till_id "
                + $"JOIN operators o ON o.id = t.delete_operator_id "
                + $"LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id LEFT JOIN trans_payments tp "
                + $"ON tp.transaction_id = t.id ";
            sqlStatDeletedTrans += TransBaseFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            sqlStatDeletedTrans +=
                " GROUP BY t.trans_date, ti.code, o.code, t.trans_num, t.delete_timestamp";
            return new KeyValuePair<string, string>("StatDeletedTrans", sqlStatDeletedTrans);
        }


        /// <summary>
        /// Returns the "StatReversalTrans" query, with one row per transaction linked to a parent
        /// transaction. Each row shows payment totals, article quantity, the parent till and date,
        /// and an operator code and description.
        /// </summary>
        private KeyValuePair<string, string> GetStatReversalTrans(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID)
        {
            // The outer query sums the two inner branches for each transaction. It adds the
            // operator through a LEFT JOIN on delete_operator_id, which both branches fill with
            // MIN(t.operator_id).
            string sqlStatReversalTrans = "SELECT trans_date, SUM(sum_amount) sum_amount, SUM(sum_prepay_amount) sum_prepay_amount, " +
                "SUM(article_quantity) article_quantity, till_code, trans_num, original_till_id, original_trans_date, op.code AS delete_operator_code, op.description AS delete_operator_description  FROM" +
                " (" +
                "SELECT t.trans_date trans_date,SUM(CASE WHEN is_prepayment = 0 THEN tp.amount ELSE 0 END) sum_amount, " +
                "SUM(CASE WHEN is_prepayment = 0 THEN 0 ELSE tp.amount END) sum_prepay_amount, 0 article_quantity, ti.code till_code, t.trans_num trans_num," +
                " tl.parent_till_id original_till_id, tl.parent_trans_date original_trans_date, MIN(t.operator_id) delete_operator_id " +
                "FROM transactions t JOIN " +
                "tills ti ON ti.id = t.till_id " +
                "LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id " +
                "LEFT JOIN transaction_links tl ON tl.transaction_id = t.id LEFT JOIN trans_payments tp " +
                "ON tp.transaction_id = t.id ";
            sqlStatReversalTrans += TransBaseFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            // Testing tl.parent_trans_date after the LEFT JOIN keeps only transactions that have a
            // link row with a parent date.
            sqlStatReversalTrans +=
                " AND tl.parent_trans_date IS NOT NULL GROUP BY t.trans_date, ti.code, t.trans_num, tl.parent_till_id, tl.parent_trans_date ";
            // article_quantity adds qty_weight for lines whose measure unit type is 1, or whose
            // article or unit is missing, and adds 1 for each other line. Example: one line of
            // type 1 with qty_weight 3 and one line of type 2 give 4.
            sqlStatReversalTrans +=
                " UNION SELECT t.trans_date trans_date,0 sum_amount, 0 sum_prepay_amount, " +
                $"SUM(CASE WHEN COALESCE(mu.measure_unit_type,1) = 1 THEN ta.qty_weight ELSE 1 END) article_quantity, ti.code till_code, t.trans_num trans_num, tl.parent_till_id original_till_id, tl.parent_trans_date original_trans_date, MIN(t.operator_id) delete_operator_id FROM transactions t JOIN "
                + $"tills ti ON ti.id = t.till_id "
                + $"JOIN trans_articles ta ON ta.transaction_id=t.id LEFT JOIN transaction_causals tk ON tk.id=t.transaction_causal_id "
                +
                $"LEFT JOIN transaction_links tl ON tl.transaction_id=t.id LEFT JOIN articles a ON ta.article_id=a.id LEFT JOIN measure_units mu ON a.measure_unit_id=mu.id ";
            sqlStatReversalTrans += TransBaseFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            sqlStatReversalTrans +=
                $" AND tl.parent_trans_date IS NOT NULL GROUP BY t.trans_date, ti.code, t.trans_num, tl.parent_till_id, tl.parent_trans_date, t.operator_id ";
            // The payment branch carries article_quantity 0 and the article branch carries zero
            // sums. Their rows for the same transaction can therefore be equal only when
            // everything is zero, so UNION leaves the totals intact. The outer grouping merges the
            // two rows into one.
            sqlStatReversalTrans += ") StatReversalTrans " +
                                    " LEFT JOIN operators op ON op.id = delete_operator_id " +
                                    " GROUP BY trans_date, till_code, trans_num, original_till_id, original_trans_date, op.code, op.description";
            return new KeyValuePair<string, string>("StatReversalTrans", sqlStatReversalTrans);
        }


        /// <summary>
        /// Returns the "StatNumBills" query as one row that counts, bounds and sums transactions by
        /// which fiscal number columns are set, followed by guest and tax totals.
        /// </summary>
        private KeyValuePair<string, string> GetStatNumBills(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate,
            int tillID, int shopID, int operatorID)
        {
            // Non-fiscal means all three fiscal numbers are null. MIN uses ELSE null so that other
            // rows cannot pull the minimum to 0, while MAX uses ELSE 0. With no non-fiscal
            // transactions, num_min_nonfiscal is NULL and num_max_nonfiscal is 0. The
            // amount_prepay_* columns in every group are fixed at 0, typed NUMERIC(10,2).
            string sqlStatNumBills =
                @"SELECT
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN 1 ELSE 0 END) num_nonfiscal,
MIN(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN trans_num ELSE null END) num_min_nonfiscal,
MAX(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN trans_num ELSE 0 END) num_max_nonfiscal,
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN total_amount ELSE 0 END) amount_nonfiscal,
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN notprinted_amount ELSE 0 END) amount_notprinted_nonfiscal,
CAST(0 AS NUMERIC(10,2)) amount_prepay_nonfiscal,
";
            // A fiscal bill has fiscal_bill set and fiscal_invoice null, whatever fiscal_receipt
            // holds.
            sqlStatNumBills +=
                @"SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN 1 ELSE 0 END) num_fiscal,
MIN(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN fiscal_bill ELSE null END) num_min_fiscal,
MAX(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN fiscal_bill ELSE 0 END) num_max_fiscal,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN total_amount ELSE 0 END) amount_fiscal,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN notprinted_amount ELSE 0 END) amount_notprinted_fiscal,
CAST(0 AS NUMERIC(10,2)) amount_prepay_fiscal,
";
            sqlStatNumBills +=
                @"SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN 1 ELSE 0 END) num_invoices,
MIN(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN fiscal_invoice ELSE null END) num_min_invoices,
MAX(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN fiscal_invoice ELSE 0 END) num_max_invoices,
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN total_amount ELSE 0 END) amount_invoices,
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN notprinted_amount ELSE 0 END) amount_notprinted_invoices,
CAST(0 AS NUMERIC(10,2)) amount_prepay_invoices,
";
            // When both fiscal_bill and fiscal_invoice are set, the row counts here, and its
            // minimum and maximum are taken from fiscal_invoice.
            sqlStatNumBills +=
                @"SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN 1 ELSE 0 END) num_invoicebills,
MIN(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN fiscal_invoice ELSE null END) num_min_invoicebills,
MAX(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN fiscal_invoice ELSE 0 END) num_max_invoicebills,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN total_amount ELSE 0 END) amount_invoicebills,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN notprinted_amount ELSE 0 END) amount_notprinted_invoicebills,
CAST(0 AS NUMERIC(10,2)) amount_prepay_invoicebills,
";
            // Receipts are selected on fiscal_receipt alone, so the groups can overlap. A
            // transaction with fiscal_bill 5, no invoice and fiscal_receipt 9 counts in both
            // num_fiscal and num_receipts.
            sqlStatNumBills +=
@"SUM(CASE WHEN fiscal_receipt IS NOT NULL THEN 1 ELSE 0 END) num_receipts,
MIN(CASE WHEN fiscal_receipt IS NOT NULL THEN fiscal_receipt ELSE null END) num_min_receipts,
MAX(CASE WHEN fiscal_receipt IS NOT NULL THEN fiscal_receipt ELSE 0 END) num_max_receipts,
SUM(CASE WHEN fiscal_receipt IS NOT NULL THEN total_amount ELSE 0 END) amount_receipts,
SUM(CASE WHEN fiscal_receipt IS NOT NULL THEN notprinted_amount ELSE 0 END) amount_notprinted_receipts,
CAST(0 AS NUMERIC(10,2)) amount_prepay_receipts,
";
            // Taxable sales take total minus tax when tax_amount is set and there is no exemption
            // code, so a total of 110 with tax 10 adds 100. Non-taxable sales add the whole total
            // when an exemption code is set. amount_taxes is 0 when every tax_amount is null.
            sqlStatNumBills +=
                @"SUM(t.guests_num) num_guests,
SUM(CASE WHEN NOT(t.tax_amount IS NULL AND t.tax_exempt_code IS NULL) AND t.tax_exempt_code IS NULL THEN t.total_amount - t.tax_amount ELSE 0 END) amount_taxable_sales,
SUM(CASE WHEN NOT(t.tax_amount IS NULL AND t.tax_exempt_code IS NULL) AND t.tax_exempt_code IS NOT NULL THEN t.total_amount ELSE 0 END) amount_non_taxable_sales,
COALESCE(SUM(t.tax_amount),0) amount_taxes
FROM transactions t 
LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id 
";
            // No text follows the filter, so the filter ends this query.
            sqlStatNumBills += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            return new KeyValuePair<string, string>("StatNumBills", sqlStatNumBills);
        }

        /// <summary>
        /// Returns the "StatNumBillsPrepay" query. Its columns have the same names and grouping
        /// rules as the amount_prepay_* columns of GetStatNumBills, but hold sums of prepayment
        /// payments.
        /// </summary>
        private KeyValuePair<string, string> GetStatNumBillsPrepay(DateTime fromDate, DateTime toDate,
            bool useBookkeepingDate, int tillID, int shopID, int operatorID)
        {
            // The inner join with is_prepayment = 1 keeps only transactions that have prepayment
            // payments, and each such payment adds its amount. A transaction with two prepayments
            // of 5 adds 10 to its group.
            string sqlStatNumBills =
                @"SELECT
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NULL AND fiscal_receipt IS NULL THEN amount ELSE 0 END) amount_prepay_nonfiscal,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NULL THEN amount ELSE 0 END) amount_prepay_fiscal,
SUM(CASE WHEN fiscal_bill IS NULL AND fiscal_invoice IS NOT NULL THEN amount ELSE 0 END) amount_prepay_invoices,
SUM(CASE WHEN fiscal_bill IS NOT NULL AND fiscal_invoice IS NOT NULL THEN amount ELSE 0 END) amount_prepay_invoicebills,
SUM(CASE WHEN fiscal_receipt IS NOT NULL THEN amount ELSE 0 END) amount_prepay_receipts 
FROM transactions t 
JOIN trans_payments tp ON tp.transaction_id=t.id AND tp.is_prepayment = 1 LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id 
";
            sqlStatNumBills += TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID,
                operatorID);
            return new KeyValuePair<string, string>("StatNumBillsPrepay", sqlStatNumBills);
        }

        #endregion
    }
}
