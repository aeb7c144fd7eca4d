/*
 * Builds the SQL for the operator and withdrawal statistics and writes the statistic tables of a
 * loaded DataSet into the XML report as nested elements. The two Get methods each return a
 * key/value pair: a table name and the query text for that table. AddOperators and
 * AddOperatorNegativeArticles read a table under the same "StatOperators" name, and AddWithdrawals
 * reads "StatWithdrawals". The article, offered, discarded and deleted writers sort their table by
 * group_code. They then open a group element each time the code changes, so rows from one group
 * must end up next to each other. Every writer opens and closes its own section element on the
 * shared XmlStringWriter, so callers must invoke them between other complete elements.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class ReportGenerator
    {
        /// <returns>The transactions statistic</returns>
        private KeyValuePair<string, string> GetStatOperators(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID)
        {
            // First branch of the union: one row per transaction. It counts the transaction as 1
            // and carries its total, tax and not-printed amounts, with missing tax and not-printed
            // values taken as 0. It puts zeros in every article-based column, because all three
            // branches must return the same 14 columns in the same order for the UNION to work.
            string strTransactions = @"SELECT t.id,
										        t.operator_id operator_id,
										        o.code operator_code,
										        o.description operator_desc,
										        1 num_transactions,
										        t.total_amount sum_amounts,
										        COALESCE(t.tax_amount,0) sum_tax_amounts,
										        COALESCE(t.notprinted_amount,0) sum_notprinted_amounts,
                                                0 sum_neg_art_quantities,
                                                0 sum_neg_art_amounts,
                                                0 sweden_sum_pos_art_quantities,
                                                0 sweden_sum_pos_art_amounts ,
                                                0 sweden_sum_neg_art_quantities,
                                                0 sweden_sum_neg_art_amounts
                                                ";
            // Operators are LEFT JOINed, so a transaction without a matching operator still counts
            // and yields null code and description.
            string fromTransactions = " FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id LEFT JOIN operators o ON o.id = t.operator_id ";
            // The operator filter is passed through here, so transactions are credited to their
            // own operator_id.
            strTransactions += fromTransactions + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, operatorID);

            // Second branch: per transaction and per operator, it sums the article lines that the
            // filter below selects. For a measure unit of type 1, or when no unit is found
            // (COALESCE defaults to 1), the quantity is -qty_weight. For other units it adds 1 for
            // each line whose -qty_weight is positive. Example: lines of -3 (type 1) and -0.5
            // (type 2) give 3 + 1 = 4. The amount is the negated sum of price, discount and
            // promotion discount, with nulls taken as 0.
            string strArticles = @"SELECT t.id, o.id operator_id,
										    o.code operator_code,
										    o.description operator_desc,
										    0 num_transactions,
										    0 sum_amounts,
										    0 sum_tax_amounts,
										    0 sum_notprinted_amounts,
                                            SUM(CASE WHEN COALESCE(mu.measure_unit_type,1) = 1 THEN -ta.qty_weight ELSE (CASE WHEN -ta.qty_weight = 0 THEN 0 WHEN -ta.qty_weight > 0 THEN 1 ELSE 0 END) END) sum_neg_art_quantities,
                                            SUM(-(ta.price + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0))) sum_neg_art_amounts,
                                            0 sweden_sum_pos_art_quantities,
                                            0 sweden_sum_pos_art_amounts ,
                                            0 sweden_sum_neg_art_quantities,
                                            0 sweden_sum_neg_art_amounts
									      ";
            // Each line's operator is COALESCE(ta.operator_id, t.operator_id), so a line booked by
            // a different operator is credited to that operator. transaction_links is joined on
            // the transaction's till and date as a parent. This lets the filter below tell whether
            // a link row exists.
            string fromArticles = @" FROM transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id
									    LEFT JOIN trans_articles ta ON t.id = ta.transaction_id
                                        LEFT JOIN articles a ON ta.article_id=a.id
                                        LEFT JOIN measure_units mu ON a.measure_unit_id = mu.id
									    LEFT JOIN operators o ON COALESCE(ta.operator_id, t.operator_id) = o.id 
                                        LEFT JOIN transaction_links tl ON (tl.parent_till_id = t.till_id AND tl.parent_trans_date = t.trans_date) ";
            // The operator filter is set to 0 here and applied separately below, so it matches the
            // line's operator rather than only the transaction's operator.
            strArticles += fromArticles + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, 0);
            // These AND clauses extend the WHERE clause from TransFilter and skip deleted lines
            // and lines with a causal operator. They keep negative lines from transactions with no
            // link, and positive lines from transactions with a link. For a kept positive line of
            // 2 pieces, the negation above adds -2 to the quantity and subtracts its amount.
            strArticles += @"AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL AND ((ta.qty_weight < 0 AND tl.transaction_id IS NULL) OR (ta.qty_weight > 0 AND tl.transaction_id IS NOT NULL)) ";
            // The line-level operator match; 0 means all operators.
            if (operatorID != 0)
                strArticles += string.Format("AND COALESCE(ta.operator_id, t.operator_id) = {0} ", operatorID);
            // Grouping by t.id keeps one row per transaction and operator. Because t.id is
            // selected, UNION does not merge identical totals that come from different
            // transactions.
            strArticles += "group by t.id, o.id, o.code, o.description";

            // Third branch: it splits the same article lines by sign. It does not use the link
            // condition. Positive lines go into the pos columns as they are. Negative lines go
            // into the neg columns negated, so both appear as positive numbers. Quantities follow
            // the same rule as above: the real quantity for type 1 or a missing unit, otherwise 1
            // per line.
            string strArticlesSweden = @"SELECT t.id, o.id operator_id,
										    o.code operator_code,
										    o.description operator_desc,
										    0 num_transactions,
										    0 sum_amounts,
										    0 sum_tax_amounts,
										    0 sum_notprinted_amounts,
                                            0 sum_neg_art_quantities,
                                            0 sum_neg_art_amounts,
                                            SUM(case when ta.qty_weight > 0 THEN CASE WHEN COALESCE(mu.measure_unit_type,1) = 1 THEN ta.qty_weight ELSE (CASE WHEN ta.qty_weight > 0 THEN 1 ELSE 0 END) END ELSE 0 END) sweden_sum_pos_art_quantities,
                                            SUM(case when ta.qty_weight > 0 THEN (ta.price + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)) ELSE 0 END) sweden_sum_pos_art_amounts ,
                                            SUM(case when ta.qty_weight < 0 THEN CASE WHEN COALESCE(mu.measure_unit_type,1) = 1 THEN -ta.qty_weight ELSE (CASE WHEN -ta.qty_weight > 0 THEN 1 ELSE 0 END) END ELSE 0 END) sweden_sum_neg_art_quantities,
                                            SUM(case when ta.qty_weight < 0 THEN -(ta.price + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)) ELSE 0 END) sweden_sum_neg_art_amounts
									      ";
            string fromArticlesSweden = @" FROM  transactions t LEFT JOIN transaction_causals tk ON tk.id = t.transaction_causal_id
									    LEFT JOIN trans_articles ta ON t.id = ta.transaction_id
                                        LEFT JOIN articles a ON ta.article_id=a.id
                                        LEFT JOIN measure_units mu ON a.measure_unit_id = mu.id
									    LEFT JOIN operators o ON COALESCE(ta.operator_id, t.operator_id) = o.id  ";
            // As in the second branch, the operator is filtered below against the line's effective
            // operator, not inside TransFilter.
            strArticlesSweden += fromArticlesSweden + TransFilter(fromDate, toDate, useBookkeepingDate, tillID, shopID, 0);
            // Only deleted lines and lines with a causal operator are excluded here. Positive and
            // negative lines are both kept, and the CASE expressions route them by sign.
            strArticlesSweden += "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL ";
            if (operatorID != 0)
                strArticlesSweden += string.Format("AND COALESCE(ta.operator_id, t.operator_id) = {0} ", operatorID);
            strArticlesSweden += "group by t.id, o.id, o.code, o.description";

            // The outer query adds the three branches together per operator. The aliases code and
            // description are the column names AddOperators and AddOperatorNegativeArticles read.
            // sum_tax_amounts comes last, but the writers read columns by name, so its position
            // does not matter.
            string selectMaster = @"SELECT operator_id, operator_code code, operator_desc description, SUM(num_transactions) num_transactions,
									        SUM(sum_amounts) sum_amounts, SUM(sum_notprinted_amounts) sum_notprinted_amounts,
                                            SUM(sum_neg_art_quantities) sum_neg_art_quantities, SUM(sum_neg_art_amounts) sum_neg_art_amounts,
                                            SUM(sweden_sum_pos_art_quantities) sweden_sum_pos_art_quantities,
                                            SUM(sweden_sum_pos_art_amounts) sweden_sum_pos_art_amounts, 
                                            SUM(sweden_sum_neg_art_quantities) sweden_sum_neg_art_quantities,
                                            SUM(sweden_sum_neg_art_amounts) sweden_sum_neg_art_amounts,
											SUM(sum_tax_amounts) sum_tax_amounts
								        FROM ( ";
            // Transaction rows have num_transactions = 1 and article rows have 0. This means a row
            // from the first branch never equals a row from the other two, and UNION's removal of
            // duplicates cannot drop a transaction.
            selectMaster += strTransactions + "UNION " + strArticles + " UNION " + strArticlesSweden + @") stat_operator
								        GROUP BY stat_operator.operator_id, stat_operator.operator_code, stat_operator.operator_desc
								        ORDER BY stat_operator.operator_code";

            // The key is the table name under which the writers look up the result.
            return new KeyValuePair<string, string>("StatOperators", selectMaster);
        }

        /// <summary>
        /// Builds the withdrawal and deposit statistic. Headers are joined to their items and to
        /// the currency, voucher and credit card each item references. Withdrawal and voucher
        /// descriptions are taken from the lan_ tables for operatorLanguageID, falling back to the
        /// base description. Results are grouped by type, payment type and referenced codes, and
        /// ordered by type, withdrawal code and payment type.
        /// </summary>
        private KeyValuePair<string, string> GetStatWithdrawals(DateTime fromDate, DateTime toDate, bool useBookkeepingDate, int tillID, int shopID, int operatorID, int operatorLanguageID)
        {
            // withdrawal_type 1 becomes 'withdrawal' and any other value becomes 'deposit'. A
            // header without items gets payment_type 1 and contributes wt.amount. Headers with
            // items contribute each item's total_amount instead. The three quantity sums count
            // only items that reference that kind of payment. COUNT(*) counts joined rows, so a
            // header with three items in one group counts 3.
            string strWithdrawals = string.Format(@"
SELECT 
	(CASE WHEN wt.withdrawal_type = 1 THEN 'withdrawal' ELSE 'deposit' END) withdrawal_type,
	COALESCE(wti.payment_type, 1) payment_type,
	w.code,
	COALESCE(lw.description, w.description) withdrawal_description,
	c.code curr_code,
	c.description curr_description,
	SUM(CASE WHEN wti.currency_id IS NOT NULL THEN wti.quantity ELSE 0 END) curr_amount,
	v.code voucher_code,
	COALESCE(lv.description, v.description) voucher_description,
	SUM(CASE WHEN wti.voucher_id IS NOT NULL THEN quantity ELSE 0 END) voucher_quantity,
	cc.code credit_card_code,
	cc.description credit_card_description,
	SUM(CASE WHEN wti.credit_card_id IS NOT NULL THEN quantity ELSE 0 END) credit_card_quantity,
	COUNT(*) num_transactions,
	SUM(CASE WHEN wti.payment_type IS NULL THEN wt.amount ELSE wti.total_amount END) sum_amounts

FROM
	withdrawal_transactions wt
	LEFT JOIN withdrawal_trans_items wti ON (wt.id = wti.withdrawal_trans_id)
	LEFT JOIN withdrawals w ON (w.id = wt.withdrawal_id) 
    LEFT JOIN lan_withdrawals lw ON (lw.parent_id=w.id AND lw.field_name='DESCRIPTION' AND lw.language_id={0})
    LEFT JOIN currencies c ON (wti.currency_id = c.id)
    LEFT JOIN vouchers v ON (wti.voucher_id = v.id) 
    LEFT JOIN lan_vouchers lv ON (lv.parent_id=v.id AND lv.field_name='DESCRIPTION' AND lv.language_id={0})
    LEFT JOIN credit_cards cc ON (wti.credit_card_id = cc.id) 
", operatorLanguageID);

            // BETWEEN includes both ends. The dates are formatted by SqlHelper.TO_DATE, and
            // useBookkeepingDate picks which date column is filtered.
            if (useBookkeepingDate)
                strWithdrawals += string.Format("WHERE wt.bookkeeping_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate, false), SqlHelper.TO_DATE(toDate, false));
            else
                strWithdrawals += string.Format("WHERE wt.withdrawal_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(fromDate, false), SqlHelper.TO_DATE(toDate, false));

            // A zero till, shop or operator id leaves that filter out and covers all of them.
            if (tillID != 0)
                strWithdrawals += string.Format(" AND wt.till_id = {0} ", tillID);
            if (shopID != 0)
                strWithdrawals += string.Format(" AND wt.shop_id = {0} ", shopID);
            if (operatorID != 0)
                strWithdrawals += string.Format(" AND wt.operator_id = {0} ", operatorID);
            // Withdrawals marked deleted are excluded.
            strWithdrawals += " AND wt.delete_operator_id IS NULL ";

            //Don't forget to change cfg-statistics
            strWithdrawals += @"GROUP BY wt.withdrawal_type, COALESCE(wti.payment_type, 1), 
w.code, w.description, lw.description, c.code, c.description, v.code, v.description, lv.description, cc.code, cc.description ORDER BY wt.withdrawal_type, w.code, COALESCE(wti.payment_type, 1) ";

            // AddWithdrawals reads the result under this key.
            return new KeyValuePair<string, string>("StatWithdrawals", strWithdrawals);
        }

        /// <summary>
        /// Writes The "articles"-Part of the <code>XmlReport</code>, expects the articles-Table to be ordered by group.Code
        /// </summary>
        /// <param name="dataset">The dataset containing the tables "StatGroupsVats", "StatArticles"</param>
        private void AddArticles(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddArticles");

            // The tables are sorted by group_code so that each group's rows are adjacent. The
            // single pass below opens one group element per code only if they are; an out-of-order
            // code would open a second group element with the same code.
            DataTable vats = dataset.Tables["StatGroupsVats"];
            vats = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(vats, "group_code");

            DataTable articles = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(dataset.Tables["StatArticles"], "group_code");

            // The menu table is sorted too, but AddArticle only searches it by menu_code, so that
            // lookup does not depend on its order.
            DataTable menus = dataset.Tables["StatMenus"];
            menus = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(menus, "group_code");

            writer.WriteStartElement("articles");

            // null means no group has been opened yet. A row's code is never null, because DBNull
            // becomes an empty string, so the first row always opens a group.
            string currentCode = null;

            foreach (DataRow articleRow in articles.Rows)
            {
                // Rows with no group share the empty code and form a single group.
                string code;
                if (articleRow["group_code"] is DBNull)
                {
                    { code = string.Empty; };
                }
                else
                {
                    { code = articleRow["group_code"].ToString(); };
                }

                // Wenn Seg-Grp wechselt.
                if (code != currentCode)
                {
                    // Vor dem ersten Element
                    if (currentCode != null)
                    {
                        // Closes the previous group before the next one opens, keeping the
                        // elements correctly nested.
                        writer.WriteEndElement();
                    }

                    // Seg.-Gruppen
                    writer.WriteStartElement("group");

                    // The empty code stands for "no group" and is written as the translated "N/A".
                    writer.WriteElement("code", string.IsNullOrEmpty(code) ? Trl.T("N/A") : code);

                    string seggrpbez = articleRow["group_description"].ToString();
                    // A DBNull description also turns into an empty string here, so it gets the
                    // translated fallback as well.
                    if (seggrpbez == "")
                    {
                        seggrpbez = Trl.T("No group defined");
                    }
                    writer.WriteElement("description", seggrpbez);

                    // From here on, rows with the same code only add articles to the open group.
                    currentCode = code;

                    // MwSt
                    foreach (DataRow vatRow in vats.Rows)
                    {
                        string vatCode;
                        if (vatRow["group_code"] is DBNull)
                        {
                            { vatCode = string.Empty; };
                        }
                        else
                        {
                            { vatCode = vatRow["group_code"].ToString(); };
                        }

                        // Every VAT row is scanned once for each new group, and each VAT row whose
                        // group code matches writes a vat element. A group with no VAT rows gets
                        // none.
                        if (vatCode == code)
                        {
                            writer.WriteStartElement("vat");

                            decimal vatpercent = Convert.ToDecimal(vatRow["f_vat_percent"]);
                            decimal taxableAmount = Convert.ToDecimal(vatRow["sum_taxable_amounts"]);
                            decimal negativeAmount = Convert.ToDecimal(vatRow["sum_negative_amounts"]);

                            writer.WriteElement("vat_percent", vatpercent, -1);

                            // Booleans are written in lowercase, "true" or "false", as in the
                            // other writers.
                            writer.WriteElement("taxes-included", Convert.ToBoolean(vatRow["i_taxes_included"]).ToString().ToLower());

                            // A VAT row with zero taxable amount writes only the percent and the
                            // taxes-included flag, not the amount elements.
                            if (taxableAmount != 0)
                            {
                                this.WriteVatAmountElements(writer, vatpercent, taxableAmount, "gross_amount", "net_amount", "vat_amount", Convert.ToBoolean(vatRow["i_taxes_included"]), negativeAmount);
                            }

                            writer.WriteEndElement();
                        }
                    }
                }

                // Article
                AddArticle(writer, menus, articleRow);
            }

            // group end tag
            if (currentCode != null)
            {
                writer.WriteEndElement();
            }

            // articles end tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Adds an Article to the <code>XMLReport</code>
        /// </summary>
        private void AddArticle(XmlStringWriter writer, DataTable menus, DataRow row)
        {
            // Writes one article with its quantities, amounts and VAT. The VAT comes from the
            // article's menu when one is found in the menu table, otherwise from the article row.
            writer.WriteStartElement("article");

            writer.WriteElement("code", row["article_code"]);
            writer.WriteElement("description", row["article_description"]);

            // Enum.Parse with ignoreCase accepts either a member name or a numeric string, and
            // fails on a value that neither names nor converts to a member.
            if (row["i_article_type"] != DBNull.Value)
                writer.WriteElement("type", Enum.Parse(typeof(DbArticle.ArticleTypes), row["i_article_type"].ToString(), true));

            if (row["i_not_printed"] != DBNull.Value)
                writer.WriteElement("not_printed", Convert.ToBoolean(row["i_not_printed"]).ToString().ToLower());

            writer.WriteElement("qty_weight", row["sum_qty_weight"]);
            writer.WriteElement("qty_negative_weight", row["sum_negative_qty_weight"]);
            // measure_unit_type "1" counts pieces, and qty is then the summed quantity. Any other
            // value, including DBNull (which turns into ""), is treated as weight, and qty is then
            // the num_items count.
            if (row["measure_unit_type"].ToString() != "1")//Measure unit is weigth
            {
                writer.WriteElement("measure_unit", "weight");
                writer.WriteElement("qty", Convert.ToInt32(row["num_items"]));
            }
            else
            {
                writer.WriteElement("measure_unit", "pieces");
                writer.WriteElement("qty", row["sum_qty_weight"]);
            }
            writer.WriteElement("amount", row["sum_amounts"]);
            writer.WriteElement("amount_negative", row["sum_negative_amounts"]);
            writer.WriteElement("discount", row["sum_discounts"]);
            writer.WriteElement("promotion_discount", row["sum_promotions"]);

            writer.WriteElement("menu_code", row["menu_code"].ToString());
            writer.WriteElement("menu_description", row["menu_description"].ToString());
            // Picks the first menu row with the same menu_code. An article whose menu code
            // converts to 0 never matches and keeps its own VAT.
            DataRow menu = menus.Rows.Cast<DataRow>().Where(menurow =>
                SafeConvert.ToInt32(row["menu_code"]) != 0
                && SafeConvert.ToInt32(menurow["menu_code"]) == SafeConvert.ToInt32(row["menu_code"])
            ).FirstOrDefault();
            // The id and percent both come from the same source, so they always belong together.
            var vatId = menu == null ? row["vat_id"] : menu["vat_id"];
            var vatPercent = menu == null ? row["f_vat_percent"] : menu["f_vat_percent"];
            writer.WriteElement("vat_id", SafeConvert.ToString(vatId), -1);
            writer.WriteElement("vat_percent", vatPercent, -1);
            writer.WriteElement("taxable_amount", row["sum_taxable_amounts"]);
            writer.WriteElement("service_amount", row["sum_service_amounts"]);
            writer.WriteElement("taxes-included", Convert.ToBoolean(row["i_taxes_included"]).ToString().ToLower());
            decimal artAmount = Convert.ToDecimal(row["sum_amounts"]);
            // Convert.ToDecimal throws on DBNull, so a VAT percent must be present for every
            // article written here.
            decimal vat = Convert.ToDecimal(vatPercent);
            // The net amount is only written when prices include tax. It takes the tax out of the
            // gross: 119 at 19% gives 119 * 100 / 119 = 100.
            if (Convert.ToBoolean(row["i_taxes_included"]))
                writer.WriteElement("net-amount", artAmount * 100 / (100 + vat));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Copies the article group statistic table to XML without knowing its columns. Each row
        /// becomes a group element and each column becomes an attribute named with the column name
        /// in lowercase. A missing dataset, missing table or missing writer writes nothing.
        /// </summary>
        private void AddArticleGroups(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddArticleGroups");

            // The named DataTableCollection indexer returns null for a name it does not contain,
            // which the check below handles.
            var tblArtGrps = dataset?.Tables[TagStatArticleGroups];

            if (tblArtGrps != null && writer != null)
            {
                writer.WriteStartElement(TagStatArticleGroups);

                // The finally blocks close the group and section elements even if writing a value
                // throws, so the writer's nesting stays balanced.
                try
                {
                    foreach (DataRow rArtGrps in tblArtGrps.Rows)
                    {
                        writer.WriteStartElement("group");

                        try
                        {
                            foreach (DataColumn colArtGrps in tblArtGrps.Columns)
                            {
                                // Every column, including ids and nulls, becomes an attribute.
                                writer.WriteAttribute(colArtGrps.ColumnName.ToLower(), rArtGrps[colArtGrps]);
                            }
                        }
                        finally
                        {
                            writer.WriteEndElement();
                        }
                    }
                }
                finally
                {
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes either the offered or the discarded article section, grouped the same way as
        /// AddArticles but without VAT elements, and with each line's causal code and description.
        /// </summary>
        private void AddOfferedDiscardedArticles(DataSet dataset, XmlStringWriter writer, DbArticleCausal.Types causalType)
        {
            Trace.Trc("ReportGenerator.AddOfferedDiscardedArticles");

            string strTableName;
            string strXMLTableName;
            // Only Offer selects the offered table; every other causal type reads the discarded
            // table.
            if (causalType == DbArticleCausal.Types.Offer)
            {
                strTableName = "StatOfferedArticles";
                strXMLTableName = "offered-articles";
            }
            else
            {
                strTableName = "StatDiscardedArticles";
                strXMLTableName = "discarded-articles";
            }

            // This sort by group_code keeps each group's rows together for the group loop below.
            DataTable articles = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(dataset.Tables[strTableName], "group_code");

            writer.WriteStartElement(strXMLTableName);

            string currentCode = null;
            foreach (DataRow articleRow in articles.Rows)
            {
                string code;
                if (articleRow["group_code"] is DBNull)
                {
                    { code = string.Empty; };
                }
                else
                {
                    { code = articleRow["group_code"].ToString(); };
                }

                // Wenn Seg-Grp wechselt.
                if (code != currentCode)
                {
                    // Vor dem ersten Element
                    if (currentCode != null)
                    {
                        // The previous group is closed only once a group has been opened.
                        writer.WriteEndElement();
                    }

                    // Seg.-Gruppen
                    writer.WriteStartElement("group");

                    writer.WriteElement("code", string.IsNullOrEmpty(code) ? Trl.T("N/A") : code);

                    string seggrpbez = articleRow["group_description"].ToString();
                    if (seggrpbez == "")
                    {
                        seggrpbez = Trl.T("No group defined");
                    }
                    writer.WriteElement("description", seggrpbez);

                    currentCode = code;
                }

                // The element names here are negative_qty_weight and negative_amount, not the
                // qty_negative_weight and amount_negative used by AddArticle, so consumers must
                // read each section by its own names.
                writer.WriteStartElement("article");
                writer.WriteElement("code", articleRow["article_code"]);
                writer.WriteElement("description", articleRow["article_description"]);

                if (articleRow["i_article_type"] != DBNull.Value)
                    writer.WriteElement("type", Enum.Parse(typeof(DbArticle.ArticleTypes), articleRow["i_article_type"].ToString(), true));

                if (articleRow["i_not_printed"] != DBNull.Value)
                    writer.WriteElement("not_printed", Convert.ToBoolean(articleRow["i_not_printed"]).ToString().ToLower());

                writer.WriteElement("qty_weight", articleRow["sum_qty_weight"]);
                writer.WriteElement("negative_qty_weight", articleRow["sum_negative_qty_weight"]);

                // This is the same mapping as in AddArticle, written with the test the other way
                // round: "1" means pieces and anything else means weight.
                if (articleRow["measure_unit_type"].ToString() == "1")
                {
                    writer.WriteElement("measure_unit", "pieces");
                    writer.WriteElement("qty", articleRow["sum_qty_weight"]);
                }
                else
                {
                    writer.WriteElement("measure_unit", "weight");
                    writer.WriteElement("qty", Convert.ToInt32(articleRow["num_items"]));
                }
                writer.WriteElement("amount", articleRow["sum_amounts"]);
                writer.WriteElement("negative_amount", articleRow["sum_negative_amounts"]);
                writer.WriteElement("discount", articleRow["sum_discounts"]);
                writer.WriteElement("promotion_discount", articleRow["sum_promotions"]);
                // These two fields show the reason each article was offered or discarded.
                writer.WriteElement("causal-code", articleRow["causal_code"]);
                writer.WriteElement("causal-description", articleRow["causal_description"]);

                writer.WriteEndElement();
            }

            // group end tag
            if (currentCode != null)
            {
                writer.WriteEndElement();
            }

            // articles end tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes The "deleted-articles"-Part of the <code>XmlReport</code>, expects the articles-Table to be ordered by group.Code
        /// </summary>
        /// <param name="dataset">The dataset containing the Table "StatDeletedArticles"</param>
        private void AddDeletedArticles(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddDeletedArticles");

            // Writes the deleted articles grouped by group code. VAT id, percent and taxable
            // amounts are taken from each row itself; there is no menu lookup.
            DataTable articles = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(dataset.Tables["StatDeletedArticles"], "group_code");

            writer.WriteStartElement("deleted-articles");

            string currentCode = null;
            foreach (DataRow articleRow in articles.Rows)
            {
                string grp_code;
                if (articleRow["group_code"] is DBNull)
                {
                    { grp_code = string.Empty; };
                }
                else
                {
                    { grp_code = articleRow["group_code"].ToString(); };
                }

                // Wenn Seg-Grp wechselt.
                if (grp_code != currentCode)
                {
                    // Vor dem ersten Element
                    if (currentCode != null)
                    {
                        // Closes the group that is still open before a new code starts.
                        writer.WriteEndElement();
                    }

                    // Seg.-Gruppen
                    writer.WriteStartElement("group");

                    writer.WriteElement("code", string.IsNullOrEmpty(grp_code) ? Trl.T("N/A") : grp_code);

                    string seggrpbez = articleRow["group_description"].ToString();
                    if (seggrpbez == "")
                    {
                        seggrpbez = Trl.T("No group defined");
                    }
                    writer.WriteElement("description", seggrpbez);

                    currentCode = grp_code;

                }

                writer.WriteStartElement("deleted-article");
                writer.WriteElement("code", articleRow["article_code"]);
                writer.WriteElement("description", articleRow["article_description"]);

                if (articleRow["i_article_type"] != DBNull.Value)
                    writer.WriteElement("type", Enum.Parse(typeof(DbArticle.ArticleTypes), articleRow["i_article_type"].ToString(), true));

                if (articleRow["i_not_printed"] != DBNull.Value)
                    writer.WriteElement("not_printed", Convert.ToBoolean(articleRow["i_not_printed"]).ToString().ToLower());

                writer.WriteElement("qty_weight", articleRow["sum_qty_weight"]);
                // "1" means pieces with the summed quantity; any other value, including DBNull,
                // means weight with the num_items count.
                if (articleRow["measure_unit_type"].ToString() != "1")//Measure unit is weigth
                {
                    writer.WriteElement("measure_unit", "weight");
                    writer.WriteElement("qty", Convert.ToInt32(articleRow["num_items"]));
                }
                else
                {
                    writer.WriteElement("measure_unit", "pieces");
                    writer.WriteElement("qty", articleRow["sum_qty_weight"]);
                }
                writer.WriteElement("amount", articleRow["sum_amounts"]);
                writer.WriteElement("discount", articleRow["sum_discounts"]);

                writer.WriteElement("promotion_discount", articleRow["sum_promotions"]);
                writer.WriteElement("vat_id", articleRow["vat_id"], -1);
                writer.WriteElement("taxable_amount", articleRow["sum_taxable_amounts"]);
                writer.WriteElement("service_amount", articleRow["sum_service_amounts"]);
                writer.WriteElement("vat_percent", articleRow["f_vat_percent"], -1);
                writer.WriteElement("taxes-included", Convert.ToBoolean(articleRow["i_taxes_included"]).ToString().ToLower());
                decimal artAmount = Convert.ToDecimal(articleRow["sum_amounts"]);
                // A DBNull percent makes Convert.ToDecimal throw, so each deleted row needs a VAT
                // percent.
                decimal vat = Convert.ToDecimal(articleRow["f_vat_percent"]);
                // This is the same gross-to-net formula as in AddArticle: 110 at 10% gives 100.
                if (Convert.ToBoolean(articleRow["i_taxes_included"]))
                    writer.WriteElement("net-amount", artAmount * 100 / (100 + vat));

                writer.WriteEndElement();
            }

            // group end tag
            if (currentCode != null)
            {
                writer.WriteEndElement();
            }

            // articles end tag
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the menu statistic in the order the table holds it. There is no sorting and no
        /// grouping.
        /// </summary>
        private void AddMenus(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddMenus");

            DataTable menus = dataset.Tables["StatMenus"];

            writer.WriteStartElement("menus");

            foreach (DataRow row in menus.Rows)
            {
                writer.WriteStartElement("menu");

                writer.WriteElement("code", row["menu_code"]);
                writer.WriteElement("description", row["menu_description"]);

                writer.WriteElement("qty", row["qty"]);
                writer.WriteElement("price", row["price"]);
                writer.WriteElement("discount", row["discount"]);
                writer.WriteElement("pricelevel_id", row["pricelevel_id"], -1);
                writer.WriteElement("menu_type", row["menu_type"]);
                writer.WriteElement("vat_id", SafeConvert.ToString(row["vat_id"]), -1);
                writer.WriteElement("vat_percent", row["f_vat_percent"], -1);

                // DBNull and empty group codes both give an empty string, so subsidy elements are
                // written only for menus that have a group.
                if (row["group_code"].ToString().Length > 0)
                {
                    writer.WriteElement("subsidy_group_code", row["group_code"]);
                    writer.WriteElement("subsidy_group_description", row["group_description"]);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the deleted menus sorted by group_code. Unlike AddMenus, it writes no VAT
        /// elements.
        /// </summary>
        private void AddDeletedMenus(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddDeletedMenus");

            // The sort only orders the menus; no group elements are opened.
            DataTable menus = QUAVORIX.Utilities.DataHelper.AlphanumSortDataTable(dataset.Tables["StatDeletedMenus"], "group_code");

            writer.WriteStartElement("deleted-menus");

            foreach (DataRow row in menus.Rows)
            {
                writer.WriteStartElement("menu");

                writer.WriteElement("code", row["menu_code"]);
                writer.WriteElement("description", row["menu_description"]);

                writer.WriteElement("qty", row["qty"]);
                writer.WriteElement("price", row["price"]);
                writer.WriteElement("discount", row["discount"]);
                writer.WriteElement("pricelevel_id", row["pricelevel_id"], -1);
                writer.WriteElement("menu_type", row["menu_type"]);

                if (row["group_code"].ToString().Length > 0)
                {
                    writer.WriteElement("subsidy_group_code", row["group_code"]);
                    writer.WriteElement("subsidy_group_description", row["group_description"]);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one cashier element for each operator row from the "StatOperators" query.
        /// Operators whose count and three amounts are all zero are left out.
        /// </summary>
        private void AddOperators(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddOperators");

            DataTable operators = dataset.Tables["StatOperators"];

            writer.WriteStartElement("cashiers");

            foreach (DataRow row in operators.Rows)
            {
                // A row with only negative-article or Sweden totals, and no transactions or
                // amounts, is skipped here. AddOperatorNegativeArticles writes such rows if their
                // negative totals are nonzero.
                if (SafeConvert.ToInt32(row["num_transactions"]) != 0 ||
                    SafeConvert.ToDecimal(row["sum_amounts"], null) != 0 ||
                    SafeConvert.ToDecimal(row["sum_notprinted_amounts"], null) != 0 ||
                    SafeConvert.ToDecimal(row["sum_tax_amounts"], null) != 0)
                {
                    writer.WriteStartElement("cashier");

                    writer.WriteElement("code", SafeConvert.ToInt32(row["code"]));
                    writer.WriteElement("description", row["description"]);
                    writer.WriteElement("transactions", SafeConvert.ToInt32(row["num_transactions"]));
                    writer.WriteElement("amount", row["sum_amounts"]);

                    // The four Sweden totals are written only when the system country is SE. The
                    // query computes them either way.
                    if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.SE)
                    {
                        writer.WriteElement("sweden-sum-pos-art-quantities", SafeConvert.ToInt32(row["sweden_sum_pos_art_quantities"]));
                        writer.WriteElement("sweden-sum-pos-art-amounts", row["sweden_sum_pos_art_amounts"]);
                        writer.WriteElement("sweden-sum-neg-art-quantities", SafeConvert.ToInt32(row["sweden_sum_neg_art_quantities"]));
                        writer.WriteElement("sweden-sum-neg-art-amounts", row["sweden_sum_neg_art_amounts"]);
                    }

                    // The tax amount appears only when BL.DB.TaxExcluded is set. The not-printed
                    // amount is always written.
                    if (BL.DB.TaxExcluded)
                        writer.WriteElement("tax_amount", row["sum_tax_amounts"]);
                    writer.WriteElement("notprinted_amount", row["sum_notprinted_amounts"]);

                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a second view of the same "StatOperators" rows, holding only the negative-article
        /// quantity and amount. Operators with both values zero are skipped.
        /// </summary>
        private void AddOperatorNegativeArticles(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddOperatorNegativeArticles");

            DataTable operators = dataset.Tables["StatOperators"];

            writer.WriteStartElement("cashiers_neg_articles");

            foreach (DataRow row in operators.Rows)
            {
                if (SafeConvert.ToInt32(row["sum_neg_art_quantities"]) != 0 ||
                    SafeConvert.ToDecimal(row["sum_neg_art_amounts"], null) != 0)
                {
                    writer.WriteStartElement("cashier_neg_articles");

                    writer.WriteElement("code", SafeConvert.ToInt32(row["code"]));
                    writer.WriteElement("description", row["description"]);
                    // The quantity is converted to an integer, and the amount is written as the
                    // decimal that SafeConvert returns.
                    writer.WriteElement("neg_article_quantity", SafeConvert.ToInt32(row["sum_neg_art_quantities"]));
                    writer.WriteElement("neg_article_amount", SafeConvert.ToDecimal(row["sum_neg_art_amounts"], null));

                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the withdrawal statistic. One withdrawal element is written per grouped row, and
        /// each currency, voucher or credit-card sub-element appears only when that row references
        /// one.
        /// </summary>
        private void AddWithdrawals(DataSet dataset, XmlStringWriter writer)
        {
            Trace.Trc("ReportGenerator.AddWithdrawals");

            DataTable withdrawals = dataset.Tables["StatWithdrawals"];
            // With no rows, the whole withdrawals element is left out, unlike the other sections,
            // which write an empty element.
            if (withdrawals.Rows.Count > 0)
            {
                writer.WriteStartElement("withdrawals");

                foreach (DataRow row in withdrawals.Rows)
                {
                    writer.WriteStartElement("withdrawal");

                    // The type is written both as an attribute and as a child element, so readers
                    // of either form get it.
                    writer.WriteAttribute("type", row["withdrawal_type"]);

                    writer.WriteElement("withdrawal-type", row["withdrawal_type"]);
                    writer.WriteElement("payment-type", row["payment_type"]);
                    writer.WriteElement("code", row["code"]);
                    writer.WriteElement("description", row["withdrawal_description"]);
                    writer.WriteElement("transactions", Convert.ToInt32(row["num_transactions"]));
                    writer.WriteElement("amount", row["sum_amounts"]);

                    // The code columns come from LEFT JOINs, so DBNull means the grouped items
                    // reference no currency; the same test is used for vouchers and credit cards.
                    if (row["curr_code"] != DBNull.Value)
                    {
                        writer.WriteStartElement("currency");
                        writer.WriteElement("currency-code", row["curr_code"].ToString());
                        writer.WriteElement("currency-desc", row["curr_description"].ToString());
                        writer.WriteElement("currency-amount", row["curr_amount"]);
                        writer.WriteEndElement();
                    }

                    if (row["voucher_code"] != DBNull.Value)
                    {
                        writer.WriteStartElement("voucher");
                        writer.WriteElement("voucher-code", row["voucher_code"].ToString());
                        writer.WriteElement("voucher-desc", row["voucher_description"].ToString());
                        writer.WriteElement("voucher-quantity", row["voucher_quantity"]);
                        writer.WriteEndElement();
                    }

                    if (row["credit_card_code"] != DBNull.Value)
                    {
                        writer.WriteStartElement("credit-card");
                        writer.WriteElement("credit-card-code", row["credit_card_code"].ToString());
                        writer.WriteElement("credit-card-description", row["credit_card_description"].ToString());
                        writer.WriteElement("credit-card_qauntity", row["credit_card_quantity"]);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
    }
}
