/*
 * Builds the SQL text for a financial overview broken down by shop, till and operator, driven by
 * the form's date, time, shop, till, operator and visibility selections. Filters and
 * GetDateTimeFilters produce the WHERE clause shared by the transaction-based queries, while each
 * withdrawal query rebuilds the same conditions against withdrawal_transactions columns. Each
 * breakdown has a base query that lists the rows to show with placeholder columns, plus queries
 * that fill payment, article and withdrawal amounts under the same column names, keyed by
 * operator_id, shop_code or till_id. The shop and till base queries take a till id list from
 * GetTillIdList, which queries the database when called. Every string is rebuilt from the current
 * control values on each call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.SharedData;
using QUAVORIX.Admin;
using System.Linq;

namespace Report.FinancialOverview1
{
    public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// WHERE clause shared by the transaction-based queries. It drops deleted transactions and
        /// keeps those whose causal is missing (the LEFT JOIN yields NULL, which COALESCE turns
        /// into 1) or has in_statistics = 1. It then adds the date/time, shop, till, operator and
        /// visibility conditions. Because it compares shops.id with t.shop_id, any query that
        /// appends it must list shops in its FROM clause. It starts with WHERE, so callers put it
        /// straight after their FROM/JOIN text and continue with AND, UNION or GROUP BY.
        /// </summary>
        private string Filters
        {
            get
            {
                return "WHERE t.delete_operator_id IS NULL AND COALESCE(tcau.in_statistics,1) = 1 " + GetDateTimeFilters("t.bookkeeping_date", "t.trans_date") +
                  " AND shops.id=t.shop_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString()) +

                    SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                    SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                    SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());

            }
        }
        /// <summary>
        /// Returns the date range condition on the chosen date column, plus an optional time-of-day
        /// window. bookkeepingDateField and solarDateField are passed in so the same logic serves
        /// both transactions (t.*) and withdrawals (w.*). The time edits are read as whole minutes
        /// since midnight.
        /// </summary>
        private string GetDateTimeFilters(string bookkeepingDateField, string solarDateField, bool isFirstFilter = false)
        {
            string dateTimeFilters = "";

            // Withdrawal queries pass true because this text follows their bare WHERE keyword
            // directly, so a leading AND would break the statement.
            if (!isFirstFilter)
            {
                dateTimeFilters += " AND ";
            }
            // The bookkeeping radio button picks which column the BETWEEN range applies to.
            // Otherwise the solar field is used.
            string dateToUse = rbBookkeepingDate.Checked ? bookkeepingDateField : solarDateField;

            // With solar date and effective time both checked, the times are folded into the range
            // ends. The result is one continuous span from the start date's start time to the end
            // date's end time, instead of a daily window.
            if (rbSolarDate.Checked && rbTimeEffective.Checked)
            {
                DateTime filterDateFromTime = Convert.ToDateTime(edDateFrom.DbValue).Date.AddMinutes(Convert.ToInt32(edTimeFrom.DbValue));
                // Adding 59 seconds makes the end minute inclusive. For example, a "to" value of
                // 1020 becomes 17:00:59 on the end date, and a "from" value of 480 gives 08:00:00
                // on the start date.
                DateTime filterDateToTime = Convert.ToDateTime(edDateTo.DbValue).Date.AddMinutes(Convert.ToInt32(edTimeTo.DbValue)).AddSeconds(59);
                dateTimeFilters += string.Format(@"{0} BETWEEN " +
                   SqlHelper.ToChar(filterDateFromTime) +
                      " AND " +
                      SqlHelper.ToChar(filterDateToTime), dateToUse);
            }
            else
            {
                // Whole-day range: the end is the end date plus one day minus one second, i.e.
                // 23:59:59 of the end date, so that every row of the last day is included.
                dateTimeFilters += string.Format(@"{0} BETWEEN " +
                  SqlHelper.ToChar(edDateFrom.DbValue) +
                  " AND " +
                  SqlHelper.ToChar(Convert.ToDateTime(edDateTo.DbValue).Date.AddDays(1).AddSeconds(-1)), dateToUse);

                // In this branch the time window is applied per day as a separate condition. It
                // always tests solarDateField, whichever date column the range above used.
                int timeFromInt = Convert.ToInt32(edTimeFrom.DbValue);
                int timeToInt = Convert.ToInt32(edTimeTo.DbValue);
                if (timeToInt > timeFromInt)
                {
                    // Minutes 0 to 1439 (24*60-1) span the whole day, so that pair adds no
                    // condition.
                    if (!(timeFromInt == 0 && timeToInt == 1439))
                    {
                        dateTimeFilters += string.Format(@" AND (DATE_MINUTES({0}) >={1} AND DATE_MINUTES({0}) <={2}) ",
                       solarDateField, timeFromInt, timeToInt);
                    }
                }
                else
                {
                    // When the end minute is not after the start minute, the window wraps past
                    // midnight and the two bounds are joined with OR. For example, from 1320 to
                    // 120 gives (DATE_MINUTES(f)>=1320 OR DATE_MINUTES(f)<=120 ), which keeps
                    // 22:00 onward and up to 02:00. Equal values also take this branch.
                    if (timeFromInt >= 0)
                    {
                        dateTimeFilters += string.Format(@" AND (DATE_MINUTES({0})>={1}",
                          solarDateField, timeFromInt);

                    }
                    if (timeToInt <= 1439)
                    {
                        dateTimeFilters += string.Format(@" OR DATE_MINUTES({0})<={1} )",
                             solarDateField, timeToInt);

                    }
                }
            }
            return dateTimeFilters;
        }

        /// <summary>
        /// Column list shared by the shop, till and operator payment queries. It has null
        /// placeholders for the article and withdrawal columns, then one conditional SUM per
        /// payment_type bucket. is_prepayment separates the ordinary voucher and card sums from the
        /// two prepayment sums. ELSE NULL makes a bucket NULL, not 0, when a group has no matching
        /// payment rows. Amounts are wrapped in €[...] and the whole list goes through
        /// ApplyChangeRatio with the transaction alias "t".
        /// </summary>
        private string PaymentFields { get { return ApplyChangeRatio(
                "null dummy,null gross_amount,null tip_amount,null discount_amount,null net_amount,null withdrawal_amount,null deposit_amount,null as depwith_included_sign," +
                "SUM(CASE WHEN p.payment_type=3 THEN €[tp.amount] ELSE NULL END) credit_card_amount," +
                "SUM(CASE WHEN p.payment_type=4 AND tp.is_prepayment = 0 THEN €[tp.amount] ELSE NULL END) voucher_amount," +
                "SUM(CASE WHEN p.payment_type IN (6,7) THEN €[tp.amount] ELSE NULL END) debitor_amount," +
                "SUM(CASE WHEN p.payment_type=2 AND tp.is_prepayment = 0 THEN €[tp.amount] ELSE NULL END) card_amount," +
                "SUM(CASE WHEN p.payment_type=1 THEN €[tp.amount] ELSE NULL END) cash_amount," +
                "SUM(CASE WHEN p.payment_type=5 THEN €[tp.amount] ELSE NULL END) cheque," +
                "SUM(CASE WHEN p.payment_type=8 THEN €[tp.amount] ELSE NULL END) digital_amount," +
                "SUM(CASE WHEN p.payment_type <> 1 AND tp.is_prepayment = 1 THEN €[tp.amount] ELSE NULL END) other_prepayment_amount," +
                "SUM(CASE WHEN p.payment_type = 1 AND tp.is_prepayment = 1 THEN €[tp.amount] ELSE NULL END) cash_prepayment_amount, NULL cash_to_give "
                    ,"t"); } }

        /// <summary>
        /// The base OnLoad runs first, then the form defaults are set, ending with the filter
        /// control registrations.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both date edits default to today, so a fresh form reports a single day.
            edDateFrom.DbValue = DateTime.Today;
            edDateTo.DbValue = DateTime.Today;
            // The time edits get DateTime values here (midnight and 23:59:59), while
            // GetDateTimeFilters reads their DbValue as integer minutes.
            edTimeFrom.EditValue = DateTime.Today;
            edTimeTo.EditValue = DateTime.Today.AddDays(1).AddSeconds(-1);

            // The VAT report checkbox defaults to checked only when the system country is IT.
            chkVATReport.DefaultValue = Admin.GetSystemParameters().Country == QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.IT;

            // Outside IT the fiscal info checkbox is both hidden and disabled, so the user cannot
            // turn it on.
            if (Admin.GetSystemParameters().Country != QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes.IT)
            {
                chkFiscalInfoReport.Visible = false;
                chkFiscalInfoReport.Enabled = false;
            }

            rbBookkeepingDate.Checked = true;
            rbTimeStrip.Checked = true;
            BindDbCheckedListEvent();
            chkGroupReport.Checked = true;
            chkOperatorReport.Checked = true;
            chkTillsReport.Checked = true;
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }
        /// <summary>
        /// One row per operator who has either a counted transaction (via Filters) or a non-deleted
        /// withdrawal in the selected range and scope; the UNION combines both sources. All amount
        /// columns are placeholders. Unlike the shop and till base queries, withdrawal_amount and
        /// deposit_amount start at 0, and there is an extra WithdrawalDepositDifference column set
        /// to 0.
        /// </summary>
        private string CreateOperatorsBaseQuery()
        {
            return "SELECT DISTINCT o.id operator_id," +
                   "o.code operator_code," +
                   "o.description operator_description,null dummy,null gross_amount,null tip_amount,null discount_amount,null net_amount,0 withdrawal_amount,0 deposit_amount,null as depwith_included_sign," +
                   "null credit_card_amount,null credit_card_withdrawal,null voucher_amount,null voucher_withdrawal,null debitor_amount,null debitor_withdrawal,null card_amount,null cash_amount,null digital_amount,null cheque, null other_prepayment_amount,null cash_prepayment_amount, null cash_to_give, 0 WithdrawalDepositDifference "+ 
                   "FROM operators o \nWHERE o.id IN (select distinct operator_id " +
                   "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id \n" +
                   Filters +
                   " UNION select distinct operator_id " +
                   "FROM withdrawal_transactions w, shops, tills tl  WHERE "+
         GetDateTimeFilters("w.bookkeeping_date", "w.withdrawal_date",true)+
                  SqlHelper.GetIdListSqlFilter("w.shop_id", clbShops.GetSelectedItemsIDs()) +
                   SqlHelper.GetIdListSqlFilter("w.till_id", clbTills.GetSelectedItemsIDs()) +
                   SqlHelper.GetIdListSqlFilter("w.operator_id", clbOperators.GetSelectedItemsIDs()) +

    "AND w.delete_operator_id IS NULL AND tl.id=w.till_id AND shops.id=w.shop_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString())+")";
        }
        /// <summary>
        /// Per-operator payment totals. trans_payments and payments are LEFT JOINed, so
        /// transactions without payments still fall into their operator's group, with NULL buckets.
        /// The result is grouped by o.id to match operator_id in the base query.
        /// </summary>
        private string CreateOperatorsPaymentsQuery()
        {
            return "SELECT o.id operator_id, " + PaymentFields +
                   "FROM shops, \ntransactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id \nLEFT JOIN operators o ON o.id=t.operator_id \nLEFT JOIN trans_payments tp ON tp.transaction_id=t.id \nLEFT JOIN payments p ON p.id=tp.payment_id \n" +
                   Filters + "GROUP BY o.id";
        }
        /// <summary>
        /// Runs a query now, not later, and returns the comma-separated ids of the tills that have
        /// a counted transaction or a non-deleted withdrawal in the selected range. The same UNION
        /// shape is used for operators in CreateOperatorsBaseQuery.
        /// </summary>
        private string GetTillIdList()
        {
            DataTable tillIdList = Globals.SelectDataTable(new SqlParser("select distinct till_id " +
                   "FROM shops, transactions t LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id \n" +
   Filters +
   " UNION select distinct till_id " +
   "FROM withdrawal_transactions w, shops, tills tl  WHERE " +
         GetDateTimeFilters("w.bookkeeping_date", "w.withdrawal_date", true) +
                  SqlHelper.GetIdListSqlFilter("w.shop_id", clbShops.GetSelectedItemsIDs()) +
                   SqlHelper.GetIdListSqlFilter("w.till_id", clbTills.GetSelectedItemsIDs()) +
                   SqlHelper.GetIdListSqlFilter("w.operator_id", clbOperators.GetSelectedItemsIDs()) +
    "AND w.delete_operator_id IS NULL AND tl.id=w.till_id AND shops.id=w.shop_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString()) ).ToString());
            // Takes the first column of each row and joins the values with commas, e.g. rows 3, 7
            // and 12 give "3,7,12".
            string tillIdsList =string.Join(",", tillIdList.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            
            // With no matching tills the list would be empty, and "IN ()" is not valid SQL.
            // Falling back to "0" keeps the base queries well formed.
            if(string.IsNullOrEmpty(tillIdsList))
            {
                tillIdsList="0";
            }
            return tillIdsList;

        }
        /// <summary>
        /// One row per shop that owns at least one till in tillIdList, so a shop appears only when
        /// one of its tills had activity. All amount columns are null placeholders.
        /// </summary>
        private string CreateShopsBaseQuery(string tillIdList)
        {
            return "SELECT DISTINCT shops.code shop_code, " +
                   "shops.description shop_description, null dummy,null gross_amount,null tip_amount,null discount_amount,null net_amount,null withdrawal_amount,null deposit_amount,null depwith_included_sign," +
                   "null credit_card_amount,null credit_card_withdrawal,null voucher_amount,null voucher_withdrawal,null debitor_amount,null debitor_withdrawal,null card_amount,null cash_amount,null digital_amount,null cheque, null other_prepayment_amount,null cash_prepayment_amount, null cash_to_give " +
                   "FROM shops, tills tl \n" +
                   "WHERE shops.id = tl.shop_id AND tl.id IN (" + tillIdList + ")";
        }
        /// <summary>
        /// Per-shop payment totals. The shop is reached through the till, and Filters also requires
        /// shops.id = t.shop_id. Rows are grouped by shops.code, the same key as shop_code in the
        /// base query.
        /// </summary>
        private string CreateShopsPaymentsQuery()
        {
            return "SELECT shops.code shop_code, " +
                   PaymentFields +
                   "FROM transactions t INNER JOIN tills tl ON (t.till_id = tl.id) INNER JOIN shops ON (tl.shop_id = shops.id) LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id \nLEFT JOIN trans_payments tp ON tp.transaction_id=t.id \nLEFT JOIN payments p ON p.id=tp.payment_id \n" +
                   Filters + "GROUP BY shops.code";
        }
        /// <summary>
        /// Per-shop article totals over non-deleted article lines with no causal_operator_id.
        /// gross_amount sums price. tip_amount takes the whole price for ARTICLE_TYPE 2 and only
        /// the service part otherwise. discount_amount negates discount and promotion_discount,
        /// treating NULL as 0.
        /// </summary>
        private string CreateShopsArticlesQuery()
        {
            string q = @"SELECT shops.code shop_code, " +
                   @"SUM(€[ta.price]) gross_amount," +
                  @"SUM(CASE WHEN a.ARTICLE_TYPE=2 THEN €[ta.price] ELSE €[ta.service] END)  tip_amount," +
                  @"SUM(€[(COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0))]) discount_amount " +
                  "FROM trans_articles ta, articles a, shops,\ntransactions t LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id " +
                   Filters +
                  "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL " +
                  "AND ta.transaction_id=t.id AND a.id=ta.article_id GROUP BY shops.code ";

            return ApplyChangeRatio(q, "t");
        }

        /// <summary>
        /// Per-shop withdrawal totals, built without Filters. It repeats the date, id-list,
        /// deletion and visibility conditions against the w.* columns, with no in_statistics check.
        /// withdrawal_amount and deposit_amount count only payment_type 1 and 8, split by
        /// withdrawal_type 1 or 2. The other three columns sum by payment_type alone. ELSE 0 gives
        /// 0 rather than NULL for empty buckets.
        /// </summary>
        private string CreateShopsWithdrawalQuery()
        {
            string q = @"select  shops.code shop_code, " +
                 @" null as depwith_included_sign," +
                @" SUM(CASE WHEN w.withdrawal_type=1 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) withdrawal_amount, " +
                @" SUM(CASE WHEN w.withdrawal_type=2 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) deposit_amount, " +
                @" SUM(CASE WHEN wti.payment_type=3 THEN €[wti.total_amount] ELSE 0 END) credit_card_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=4 THEN €[wti.total_amount] ELSE 0 END) voucher_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=6 THEN €[wti.total_amount] ELSE 0 END) debitor_withdrawal " +
                @" from " +
                @" shops, tills tl, " +
                @" WITHDRAWAL_TRANSACTIONS w, withdrawal_trans_items wti " +
                @" WHERE " +
                GetDateTimeFilters("w.bookkeeping_date", "w.withdrawal_date", true) +
                SqlHelper.GetIdListSqlFilter("w.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.operator_id", clbOperators.GetSelectedItemsIDs()) +
                @"AND w.delete_operator_id IS NULL AND tl.id=w.till_id " +
                @"AND shops.id=w.shop_id AND w.id = wti.withdrawal_trans_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString()) +

                @" group by shops.code";
            // The "w" alias is passed because the amounts here come from withdrawal rows, not
            // transactions.
            return ApplyChangeRatio(q, "w");

        }
        /// <summary>
        /// Like the shop base query, but with one row per till in tillIdList, carrying the till id,
        /// code and description plus its shop's code and description.
        /// </summary>
        private string CreateTillsBaseQuery(string tillIdList)
        {
            return "SELECT DISTINCT tl.id till_id, shops.code shop_code, " +
                   "shops.description shop_description, " +
                   "tl.code till_code, " +
                   "tl.description till_description, null dummy,null gross_amount,null tip_amount,null discount_amount,null net_amount,null withdrawal_amount,null deposit_amount,null depwith_included_sign," +
                   "null credit_card_amount,null credit_card_withdrawal,null voucher_amount,null voucher_withdrawal,null debitor_amount,null debitor_withdrawal,null card_amount,null cash_amount,null digital_amount,null cheque, null other_prepayment_amount,null cash_prepayment_amount, null cash_to_give " +
                   "FROM shops, tills tl \n" +
                   "WHERE shops.id = tl.shop_id AND tl.id IN (" + tillIdList + ")";
        }
        /// <summary>
        /// Per-till payment totals, joined and grouped the same way as the shop version but keyed
        /// by tl.id to match till_id in the base query.
        /// </summary>
        private string CreateTillsPaymentsQuery()
        {
            return "SELECT tl.id till_id, " +
                   PaymentFields +
                   "FROM transactions t INNER JOIN tills tl ON (t.till_id = tl.id) INNER JOIN shops ON (tl.shop_id = shops.id) LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id \nLEFT JOIN trans_payments tp ON tp.transaction_id=t.id \nLEFT JOIN payments p ON p.id=tp.payment_id \n" +
                   Filters+"GROUP BY tl.id";
        }
        /// <summary>
        /// Per-till withdrawal totals, with the same conditions and buckets as the shop version,
        /// grouped by w.till_id.
        /// </summary>
        private string CreateTillsWithdrawalQuery()
        {
            string q = @"select  w.till_id till_id, " +
              @" null as depwith_included_sign," +
                @" SUM(CASE WHEN w.withdrawal_type=1 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) withdrawal_amount, " +
                @" SUM(CASE WHEN w.withdrawal_type=2 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) deposit_amount, " +
                @" SUM(CASE WHEN wti.payment_type=3 THEN €[wti.total_amount] ELSE 0 END) credit_card_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=4 THEN €[wti.total_amount] ELSE 0 END) voucher_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=6 THEN €[wti.total_amount] ELSE 0 END) debitor_withdrawal " +
                @" from " +
                @" shops, tills tl, " +
                @" WITHDRAWAL_TRANSACTIONS w, withdrawal_trans_items wti " +
                @" WHERE " +
                GetDateTimeFilters("w.bookkeeping_date", "w.withdrawal_date",true) +
                SqlHelper.GetIdListSqlFilter("w.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.operator_id", clbOperators.GetSelectedItemsIDs()) +
                @"AND w.delete_operator_id IS NULL AND tl.id=w.till_id " +
                @"AND shops.id=w.shop_id AND w.id = wti.withdrawal_trans_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString()) +

                @" group by w.till_id";
            return ApplyChangeRatio(q, "w");
        }
        /// <summary>
        /// Per-till totals of article lines that carry a causal; article_causals is matched through
        /// ta.causal_id. causal_type 1 goes to the offer columns and any other type goes to the
        /// discard columns. Each amount is price plus discount, promotion_discount and service,
        /// with NULLs treated as 0. The discounts are added here, while the articles queries negate
        /// them.
        /// </summary>
        private string CreateTillsArticleCausalsQuery()
        {
            string q = @"SELECT null dummy,tl.id till_id, shops.code shop_code, tl.code till_code, tl.description till_description, " +
            @"SUM(CASE WHEN ac.causal_type = 1 THEN ta.qty_weight ELSE 0 END) offer_quantity,SUM(CASE WHEN ac.causal_type = 1 THEN €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] ELSE 0 END) offer_amount, " +
            @"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE ta.qty_weight END) discard_quantity,SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] END) discard_amount FROM transactions t LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id \n, shops, tills tl, trans_articles ta INNER JOIN articles a ON a.id = ta.article_id, article_causals ac " +
            Filters + "AND tl.id = t.till_id " +
                "AND ta.transaction_id = t.id AND ta.delete_operator_id IS NULL AND ac.id=ta.causal_id GROUP BY tl.id, shops.code, tl.code, tl.description ";

            return ApplyChangeRatio(q, "t");
        }
        /// <summary>
        /// Same as the till causal query, but joined to operators through t.operator_id and grouped
        /// by operator and shop code. An operator who worked in several shops therefore yields one
        /// row per shop.
        /// </summary>
        private string CreateOperatorsArticleCausalsQuery()
        {
            string q = @"SELECT null dummy,op.id operator_id, shops.code shop_code, op.code operator_code, op.description operator_description, " +
            @"SUM(CASE WHEN ac.causal_type = 1 THEN ta.qty_weight ELSE 0 END) offer_quantity,SUM(CASE WHEN ac.causal_type = 1 THEN €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)+ COALESCE(ta.service,0))] ELSE 0 END) offer_amount, " +
            @"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE ta.qty_weight END) discard_quantity,SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE €[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)+ COALESCE(ta.service,0))] END) discard_amount FROM transactions t LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id \n, shops, operators op, trans_articles ta INNER JOIN articles a ON a.id = ta.article_id, article_causals ac " +
            Filters + "AND op.id = t.operator_id " +
                "AND ta.transaction_id = t.id AND ta.delete_operator_id IS NULL AND ac.id=ta.causal_id GROUP BY op.id, shops.code, op.code, op.description ";

            return ApplyChangeRatio(q, "t");
        }
        /// <summary>
        /// Per-operator withdrawal totals, with the same conditions and buckets as the shop and
        /// till versions, grouped by w.operator_id.
        /// </summary>
        private string CreateOperatorsWithdrawalQuery()
        {
            string q = @"select w.operator_id operator_id, " +
                @"null as depwith_included_sign, " +
                @" SUM(CASE WHEN w.withdrawal_type=1 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) withdrawal_amount, " +
                @" SUM(CASE WHEN w.withdrawal_type=2 and wti.payment_type IN (1,8) THEN €[wti.total_amount] ELSE 0 END) deposit_amount, " +
                @" SUM(CASE WHEN wti.payment_type=3 THEN €[wti.total_amount] ELSE 0 END) credit_card_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=4 THEN €[wti.total_amount] ELSE 0 END) voucher_withdrawal, " +
                @" SUM(CASE WHEN wti.payment_type=6 THEN €[wti.total_amount] ELSE 0 END) debitor_withdrawal " +
                @" from " +
                @" WITHDRAWAL_TRANSACTIONS w, withdrawal_trans_items wti, " +
                @" shops, tills tl " +
                @" WHERE " +
                GetDateTimeFilters("w.bookkeeping_date", "w.withdrawal_date", true) +
                SqlHelper.GetIdListSqlFilter("w.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("w.operator_id", clbOperators.GetSelectedItemsIDs()) +
                @"AND w.delete_operator_id IS NULL AND tl.id=w.till_id " +
                @"AND shops.id=w.shop_id AND w.id = wti.withdrawal_trans_id !!ShopsFilter " +
                  VisibilityAnalyser.GetShopIDMacroFromVisibility(
                  GetVisibilityCriteriaId().ToString()) +

                @" group by w.operator_id";
            return ApplyChangeRatio(q, "w");

        }
        /// <summary>
        /// Per-till article totals, with the same filters and column formulas as
        /// CreateShopsArticlesQuery, grouped by t.till_id.
        /// </summary>
        private string CreateTillsArticlesQuery()
        {
            string q = @"SELECT t.till_id till_id, " +
                  @"SUM(€[ta.price]) gross_amount," +
                @"SUM(CASE WHEN a.ARTICLE_TYPE=2 THEN €[ta.price] ELSE €[ta.service] END)  tip_amount," +
                  @"SUM(€[(COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0))]) discount_amount " +
                  "FROM trans_articles ta, articles a, shops,\ntransactions t LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id " +
                   Filters +
                  "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL " +
                  "AND ta.transaction_id=t.id AND a.id=ta.article_id GROUP BY t.till_id ";
            return ApplyChangeRatio(q, "t");
        }
        /// <summary>
        /// Per-operator article totals, with the same filters and column formulas as the shop and
        /// till versions, grouped by t.operator_id.
        /// </summary>
        private string CreateOperatorsArticlesQuery()
        {
            string q = @"SELECT t.operator_id operator_id, " +
                   @"SUM(€[ta.price]) gross_amount," +
                  @"SUM(CASE WHEN a.ARTICLE_TYPE=2 THEN €[ta.price] ELSE €[ta.service] END) tip_amount," +
                  @"SUM(€[(COALESCE(-ta.discount,0) + COALESCE(-ta.promotion_discount,0))]) discount_amount " +
                  "FROM trans_articles ta, articles a, shops,\ntransactions t LEFT JOIN transaction_causals tcau on tcau.id=t.transaction_causal_id " +
                   Filters +
                  "AND ta.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL " +
                  "AND ta.transaction_id=t.id AND a.id=ta.article_id GROUP BY t.operator_id ";

            return ApplyChangeRatio(q, "t");
        }
    }
}
