/*
 * Builds the transaction list report from the filter controls on this form. A run starts with the
 * start button: PrepareReport creates the dataset and the report, builds one SQL query per table,
 * loads the tables, and then shows either the VAT or the GST section. Every detail query reuses
 * the same filter text as a sub-select, so all the detail tables cover the same set of
 * transactions. The visibility criteria combo decides which operators, shops and tills are
 * offered. The payment types list decides which payments are offered. The clear button is enabled
 * only while some list box has search text or a checked item.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.VatCalculators;

namespace Report.TransactionList
{
    public partial class TransactionsListForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Countries in this list use the GST layout and the taxes query. For every other country
        /// the VAT layout and the VAT query are used, unless GST is forced with the check box.
        /// </summary>
        private readonly List<DbSystemParameters.CountryCodes> _gstCountries = new List<DbSystemParameters.CountryCodes> { DbSystemParameters.CountryCodes.AU, DbSystemParameters.CountryCodes.CA, DbSystemParameters.CountryCodes.SG, DbSystemParameters.CountryCodes.US };
        private readonly VatCalculator vatCalculator;

        public TransactionsListForm()
        {
            InitializeComponent();
            vatCalculator = new VatCalculator();
            // The payment types list is filled here, once, before the Load handler runs.
            // FillPaymentTypesList in that handler reads its checked items to build the payments
            // query.
            clbPaymentTypes.FillListBox<DbPayment.PaymentType>();
        }

        /// <summary>
        /// The force check box counts only while it is visible. OnLoad hides it for GST countries,
        /// so for those countries the country test alone decides.
        /// </summary>
        protected bool IsGst => _gstCountries.Contains(Admin.GetSystemParameters().Country) || (chkForceGstCalculation.Visible && chkForceGstCalculation.Checked);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The force check box is offered only where the country is not already a GST country.
            chkForceGstCalculation.Visible = !_gstCountries.Contains(Admin.GetSystemParameters().Country);
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
            IsMultiLanguageEnabled = true;
        }

        public override Type MasterReportType => typeof(TransactionsListReport);
        private IEnumerable<DbCheckedListBox> clbCollection = new DbCheckedListBox[0];

        private void TransactionsListForm_Load(object sender, EventArgs e)
        {
            // Both date editors default to today. The SQL filter compares the bookkeeping date
            // against these values with BETWEEN, which includes both ends.
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;
            edTimeFrom.EditValue = DateTime.Today;
            // The end time is set to 23:59:59 today, so the default time window covers the whole
            // day.
            edTimeTo.EditValue = DateTime.Today.AddDays(1d).AddSeconds(-1d);
            BindDbCheckedListEvent();
            FillPaymentTypesList();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (var control in CheckedListBoxes)
            {
                control.Clear();
            }
        }

        /// <summary>
        /// The report is executed only when PrepareReport returns true. It returns false when
        /// loading the data tables fails.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (PrepareReport(out XtraReport report, out DataSet data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }

        /// <summary>
        /// The visibility macros are first switched to the criteria chosen in the combo, so that
        /// the three list boxes refill with entries visible under that criteria.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(
                GetVisibilityCriteriaId().ToString(),
                Admin.ReadOnlyPricelevelIDs);

            clbOperators.FillListBox();
            clbShops.FillListBox();
            clbTills.FillListBox();

            // Afterwards the macros are set back to the logged-in operator's own criteria. Any
            // later SQL therefore uses the operator's visibility again, unless it asks for the
            // chosen criteria explicitly, as GetFilter does.
            VisibilityAnalyser.RefreshVisibilityMacros(
                Globals.Operator["visibility_criteria_id"].ToString(),
                Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// The order of steps matters here. The tables must be loaded before the footer test and
        /// before the VAT amounts are computed. The sub-reports receive the filled dataset only at
        /// the end.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            var transactionsData = new TransactionsListDataset();
            var transactionReport = new TransactionsListReport();
            data = transactionsData;
            report = transactionReport;

            RegisterCurrencyLabel(transactionReport.xrlCurrencyLbl, false);
            cbCustomReports.LoadReportState(transactionReport);

            var queries = GetReportQueries(transactionsData);

            if (!SelectDataTables(queries))
            {
                return false;
            }

            SwitchGstVatReportLayout(transactionReport);

            // With no transaction rows, the totals footer is hidden instead of being printed with
            // empty values.
            if (data.Tables["TransactionData"].Rows.Count == 0)
            {
                transactionReport.xrtTransactionsFooter.Visible = false;
            }

            // The VAT query returns NULL for the VAT and net amounts, and they are filled in here
            // in memory. In the GST case no VAT query is added, so this method gets whatever the
            // VAT table holds at that point.
            UpdateVatsCalculatedFields(transactionsData.TransVatsData);

            transactionReport.srTransArticles.ReportSource.DataSource = data;
            transactionReport.srTransactions.ReportSource.DataSource = data;
            SetReportLayoutVariables(transactionReport);
            return true;
        }

        /// <summary>
        /// Switches VAT or GST sub-reports and visibility of the corresponding section. 
        /// </summary>
        private void SwitchGstVatReportLayout(TransactionsListReport report)
        {
            // The GST choice shows the taxes detail and the tax amount column and hides the VAT
            // detail. The VAT choice does the reverse. The choice must match the one made in
            // GetReportQueries, which loads only one of the two tables.
            if (IsGst)
            {
                // GST
                ((TransPaymentsReport)report.srTransactions.ReportSource).DetailReportVats.Visible = false;
                ((TransPaymentsReport)report.srTransactions.ReportSource).DetailReportTaxes.Visible = true;
                ((TransPaymentsReport)report.srTransactions.ReportSource).xrTableCellTaxAmountTitle.Visible = true;
            }
            else
            {
                // VAT
                ((TransPaymentsReport)report.srTransactions.ReportSource).DetailReportVats.Visible = true;
                ((TransPaymentsReport)report.srTransactions.ReportSource).DetailReportTaxes.Visible = false;
                ((TransPaymentsReport)report.srTransactions.ReportSource).xrTableCellTaxAmountTitle.Visible = false;
            }
        }

        private ReportQueries GetReportQueries(TransactionsListDataset transactionsData)
        {
            // This checks whether the transactions table has a SPLIT_NUM column.
            bool splitNumFieldExist = Globals.GetTableStructure("Transactions").IndexOf("SPLIT_NUM") >= 0;
            if (!splitNumFieldExist)
            {
                // When that column is missing, SplitNum is removed from the dataset, so the
                // table's columns match a query that does not select it.
                transactionsData.TransactionData.Columns.Remove("SplitNum");
            }

            var queries = new ReportQueries();
            // Each query is registered under the name of the dataset table it fills, and
            // PrepareReport later loads all of them in one SelectDataTables call.
            queries.Add(transactionsData, "TransactionData", CreateTransactionsQuery(splitNumFieldExist));
            queries.Add(transactionsData, "TransArticleData", CreateTransArticlesQuery());
            queries.Add(transactionsData, "TransPaymentData", CreateTransPaymentsQuery());
            if (IsGst)
            {
                queries.Add(transactionsData, "TransTaxesData", CreateTransTaxesQuery());
            }
            else
            {
                queries.Add(transactionsData, "TransVatsData", CreateTransVatsQuery());
            }

            return queries;
        }

        /// <summary>
        /// This is the smallest currency unit, taken from the configured number of decimals. For
        /// example, 2 decimals give 10^-2 = 0.01, and 0 decimals give 1.
        /// </summary>
        private decimal CentFactor => (decimal)Math.Pow(10d, -Admin.GetSystemParameters().NumDecimals);

        /// <summary>
        /// Calculates the VAT amount and the net amount of each VAT row from its gross amount and percentage.
        /// </summary>
        private void UpdateVatsCalculatedFields(DataTable table)
        {
            foreach (DataRow x in table.Rows)
            {
                // The VAT amount comes from the calculator for the configured country. The net
                // amount is the gross amount minus that VAT. For example, a gross of 110 with a
                // computed VAT of 10 gives a net of 100.
                var grossAmount = ObjectToDecimal(x["GrossAmount"]);
                var percent = ObjectToDecimal(x["VatPercent"]);
                var vatAmount = vatCalculator.Calculate((int)Admin.GetSystemParameters().Country, grossAmount, percent, CentFactor);
                var netAmount = grossAmount - vatAmount;
                x["VatAmount"] = vatAmount;
                x["NetAmount"] = netAmount;
            }
        }

        private void SetReportLayoutVariables(TransactionsListReport report)
        {
            // The logo is set only when one is configured. Otherwise the report keeps its own
            // image.
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                Globals.Operator["code"],
                Globals.Operator["description"]);

            // Each list filter is turned into a text of codes for the report header. The
            // translated "All" is passed in as well.
            string filterList = GetCodesFromIDs(
                "shops",
                clbShops.GetSelectedItemsIDs(),
                TranslateReport("All"),
                true);
            report.xrlShops.Text = filterList;

            filterList = GetCodesFromIDs(
                "tills",
                clbTills.GetSelectedItemsIDs(),
                TranslateReport("All"),
                true);
            report.xrlTills.Text = filterList;

            filterList = GetCodesFromIDs(
                "operators",
                clbOperators.GetSelectedItemsIDs(),
                TranslateReport("All"),
                true);
            report.xrlOperators.Text = filterList;

            report.xrlDateRange.Text = edDateFrom.DateTime.ToString("d") + " "
                + edDateTo.DateTime.ToString("d");

            // The header shows two different criteria: the one chosen on the form, with the
            // operator's own as fallback, and the operator's own criteria in xrlVisibility.
            DbDataRecord visibilityRecord = Globals.SelectRecord("select code, description from visibility_criteria where id = "
                + GetVisibilityCriteriaId());

            report.xrlVisibilityCriteria.Text = visibilityRecord["code"].ToString() + " "
                + visibilityRecord["description"].ToString();

            visibilityRecord = Globals.SelectRecord("select code, description from visibility_criteria where id = "
                + Globals.Operator["visibility_criteria_id"]);

            report.xrlVisibility.Text = visibilityRecord["code"].ToString() + " - "
                + visibilityRecord["description"].ToString();

            // Customer filter
            if (cbCustomer.DbValue != DBNull.Value)
            {
                // A customer picked in the combo takes priority for the header text. The wildcard
                // text is shown only when no customer is picked.
                cbCustomer.GetCodeDescription(out string displayedCode, out string description);
                report.xrlCustomer.Text = string.Format("{0} {1}", displayedCode, description);
            }
            else if (edWildcardNmber.DbValue != DBNull.Value && !String.IsNullOrEmpty(edWildcardNmber.Text))
            {
                // The wildcard text is wrapped in percent signs for display. For example, 123 is
                // shown as %123%.
                string wildcardText = "%" + edWildcardNmber.Text + "%";
                report.xrlCustomer.Text = TranslateReport("card number like {0}", wildcardText);
            }

            // Payment types filter
            filterList = "";
            // The checked payment type descriptions are joined with commas, for example "Cash,
            // Card". When nothing is checked the label stays empty.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem itemChecked in clbPaymentTypes.CheckedItems)
            {
                filterList += (string.IsNullOrEmpty(filterList) ? "" : ", ")
                    + (itemChecked.Value as DbCheckedListBox.ListboxItem).Description;
            }
            report.xrlPaymentTypes.Text = filterList;

            // Payments filter
            filterList = GetCodesFromIDs(
                "payments",
                clbPayments.GetSelectedItemsIDs(),
                TranslateReport("All"),
                true);
            report.xrlPayments.Text = filterList;

            // Transaction number
            filterList = "";

            // The header shows "from - to" when both numbers are set, and "from" alone when only
            // the start is set. A number in the to field alone shows nothing, which matches
            // GetFilter ignoring it.
            if (edTransNumFrom.DbValue != DBNull.Value)
            {
                filterList += edTransNumFrom.DbValue;

                if (edTransNumTo.DbValue != DBNull.Value)
                {
                    filterList += $" - {edTransNumTo.DbValue}";
                }
            }

            report.xrlTransNumRange.Text = filterList;

            // Include deleted transactions filter
            report.xrlIncludeDeletedTransactions.Text = TranslateReport(chkIncludeDeletedTransactions.Checked ? "Yes" : "No");

            // Show transaction comments
            ((TransPaymentsReport)report.srTransactions.ReportSource).showTransactionComment = chkIncludeTransactionComments.Checked;
        }

        private string CreateTransactionsQuery(bool splitNumFieldExist)
        {
            // DISTINCT is needed because the payment joins in GetFilter produce one row per
            // payment of a transaction, which would otherwise repeat the transaction.
            string sql = "SELECT DISTINCT t.id TransactionId, t.trans_num TransNum, ";
            sql += (splitNumFieldExist ? "t.split_num SplitNum, " : "");
            sql += @"t.trans_date TransDate, t.bookkeeping_date BookkeepingDate, 
t.card_num CardNum, tt.table_num TableNum, t.guests_num GuestsNum, 
t.comment_text CommentText, ts.code TillCode, ts.description TillDesc, 
shops.code ShopCode, shops.description ShopDesc, o.code OperatorCode, 
o.description OperatorDesc, CAST(pl.code AS VARCHAR(20)) PricelevelCode, 
COALESCE(lopl.description, lspl.description, pl.description) PricelevelDesc, delop.code DeleteOperatorCode,  
delop.description DeleteOperatorDesc, t.delete_timestamp DeleteDate,  
CASE WHEN t.delete_operator_id IS NULL THEN 0 ELSE 1 END IsDeleted, 
CASE WHEN (EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id)) THEN 1 ELSE 0 END IsStornoChild, 
CASE WHEN (EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date = t.trans_date AND parent_till_id = t.till_id)) THEN 1 ELSE 0 END IsStornoParent, 

(SELECT COUNT(*) FROM trans_articles ta 
WHERE ta.transaction_id = t.id 
AND ta.delete_operator_id IS NOT NULL 
AND ta.menu_id IS NULL 
AND t.delete_operator_id IS NULL) DeletedArticlesCount,

(SELECT COUNT(*) FROM trans_menus tm 
WHERE tm.transaction_id = t.id 
AND tm.delete_operator_id IS NOT NULL 
AND t.delete_operator_id IS NULL) DeletedMenuCount,

(SELECT COUNT(*) FROM trans_articles ta 
WHERE ta.transaction_id = t.id 
AND ta.causal_id IS NOT NULL) CausalsCount, 

t.tax_amount TaxAmount FROM transactions t ";

            // The filter text supplies the joins the select list relies on, including the till,
            // shop, operator, price level and table aliases, as well as the WHERE conditions.
            sql += GetFilter();
            sql += " ORDER BY t.trans_date";

            return sql;
        }

        /// <summary>
        /// The same filter text is used in the transactions query and as the sub-select in every
        /// detail query. Any change here therefore changes all report tables together.
        /// </summary>
        private string GetFilter()
        {
            var paymentSubTypes = new StringCollection();
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem itemChecked in clbPaymentTypes.CheckedItems)
            {
                // The IDs of the checked payment types become a filter on p.payment_type further
                // down.
                paymentSubTypes.Add((itemChecked.Value as DbCheckedListBox.ListboxItem).ID.ToString());
            }

            string sqlFilter = @"JOIN shops ON shops.id = t.shop_id
JOIN tills ts ON ts.id = t.till_id 
JOIN pricelevels pl ON pl.id = t.pricelevel_id 
LEFT JOIN operators o ON o.id = t.operator_id 
LEFT JOIN lan_pricelevels lopl ON lopl.field_name = 'DESCRIPTION' AND lopl.language_id = !!CurrentLanguageID AND lopl.parent_id = pl.id 
LEFT JOIN lan_pricelevels lspl ON lspl.field_name = 'DESCRIPTION' AND lspl.language_id = !!MainLanguageID AND lspl.parent_id = pl.id 
LEFT JOIN operators delop ON (delop.id = t.delete_operator_id) 
LEFT JOIN customers c ON (c.card_num = t.card_num) 
LEFT JOIN trans_tables tt ON tt.transaction_id = t.id 
LEFT JOIN trans_payments tp ON tp.transaction_id = t.id 
LEFT JOIN payments p ON p.id = tp.payment_id ";

            // Transactions are selected by bookkeeping date, with both ends included.
            sqlFilter += $@"WHERE t.bookkeeping_date BETWEEN {SqlHelper.ToChar(edDateFrom.DbValue)} AND {SqlHelper.ToChar(edDateTo.DbValue)} ";
            // Deleted transactions are excluded unless the check box asks for them.
            if (!chkIncludeDeletedTransactions.Checked)
            {
                sqlFilter += "AND t.delete_operator_id IS NULL ";
            }

            int fromTimeInMinute;
            int toTimeInMinute;
            // The time editors' DbValue is read as a minute of the day. The code compares it
            // against 1439, the last minute, 23:59.
            fromTimeInMinute = Convert.ToInt32(edTimeFrom.DbValue);
            toTimeInMinute = Convert.ToInt32(edTimeTo.DbValue);

            // An end time later than the start time gives a plain window. For example, 600 to 1080
            // keeps 10:00 to 18:00.
            if (toTimeInMinute > fromTimeInMinute)
            {
                sqlFilter += $"AND (DATE_MINUTES(t.trans_date) >={fromTimeInMinute}" +
                    $" AND DATE_MINUTES(t.trans_date) <={toTimeInMinute}) ";
            }
            else
            {
                // An end time not later than the start time means the window runs over midnight.
                // For example, 1320 to 120 keeps minutes from 22:00 onwards or up to 02:00.
                if (fromTimeInMinute >= 0)
                {
                    sqlFilter += $"AND (DATE_MINUTES(t.trans_date) >= {fromTimeInMinute} ";
                }

                if (toTimeInMinute <= 1439)
                {
                    sqlFilter += $"OR DATE_MINUTES(t.trans_date) <= {toTimeInMinute}) ";
                }
            }

            // The shop filter from the chosen visibility criteria and the ID filters of each list
            // box are appended here. Each ID filter is built from the IDs checked in its list.
            sqlFilter +=
                " AND shops.id = t.shop_id " +
                "!!ShopsFilter " +
                VisibilityAnalyser.GetShopIDMacroFromVisibility(
                    GetVisibilityCriteriaId().ToString()) +
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("p.payment_type", paymentSubTypes) +
                SqlHelper.GetIdListSqlFilter("tp.payment_id", clbPayments.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());

            // A star or question mark in the customer combo text counts as a wildcard search on
            // the card number instead of a chosen customer.
            bool wildCardEntered = (cbCustomer.EditText.IndexOf("*") >= 0)
                                 || (cbCustomer.EditText.IndexOf("?") >= 0);
            if (wildCardEntered)
            {
                // In that case the combo text is copied into the wildcard editor, so the card
                // number condition below and the header text both use it.
                edWildcardNmber.DbValue = cbCustomer.EditText;
            }

            // The customer ID condition is skipped when a wildcard was typed. The card number LIKE
            // condition applies whenever the wildcard editor holds a value.
            sqlFilter += $"{(cbCustomer.DbValue != DBNull.Value && !wildCardEntered ? $"AND c.id = '{Convert.ToInt64(cbCustomer.DbValue)}' " : "")}" +
                $"{(edWildcardNmber.DbValue != DBNull.Value ? $"AND t.card_num LIKE {SqlHelper.QuoteConvertWildcards(edWildcardNmber.DbValue.ToString())} " : "")}";

            // Both numbers set gives an inclusive range. Only the start set gives an exact number
            // match. Only the end set adds no condition.
            if (edTransNumFrom.DbValue != DBNull.Value)
            {
                if (edTransNumTo.DbValue != DBNull.Value)
                {
                    sqlFilter += $"AND t.trans_num BETWEEN {Convert.ToInt64(edTransNumFrom.DbValue)} AND {Convert.ToInt64(edTransNumTo.DbValue)}";
                }
                else
                {
                    sqlFilter += $"AND t.trans_num = {Convert.ToInt64(edTransNumFrom.DbValue)}";
                }
            }

            return sqlFilter;
        }

        private string CreateTransArticlesQuery()
        {
            // Articles are selected only for transactions that pass the shared filter. The
            // description falls back from the current language to the main language and then to
            // the article's own description.
            string sql =
$@"SELECT ta.transaction_id TransactionId, a.code ArticleCode, COALESCE(loa.description, lsa.description, a.description) ArticleDesc, 
ta.qty_weight Quantity, €[ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)] Amount, 
CASE WHEN ta.delete_operator_id IS NULL THEN 0 ELSE 1 END IsDeleted, 
v.code VatCode, ac.causal_type CausalType
FROM trans_articles ta
LEFT JOIN transactions t ON t.id = ta.transaction_id JOIN articles a ON ta.article_id = a.id 
LEFT JOIN lan_articles loa ON loa.field_name = 'DESCRIPTION' AND loa.language_id = !!CurrentLanguageID AND loa.parent_id = a.id 
LEFT JOIN lan_articles lsa ON lsa.field_name = 'DESCRIPTION' AND lsa.language_id = !!MainLanguageID AND lsa.parent_id = a.id 
LEFT JOIN article_causals ac 
 ON ac.id=ta.causal_id 
LEFT JOIN vats v ON v.id = ta.vat_id 
WHERE ta.transaction_id IN (SELECT t.id FROM transactions t {GetFilter()})";

            // The finished query is passed through ApplyChangeRatio with the transactions alias t.
            return ApplyChangeRatio(sql, "t");
        }

        private string CreateTransPaymentsQuery()
        {
            // Payments are selected only for transactions that pass the shared filter. The detail
            // text is taken from the voucher in the current or main language, then from the
            // voucher's own description, then from the credit card.
            string sql = $@"SELECT tp.transaction_id TransactionId, p.code PaymentCode, 
COALESCE(lop.description, lsp.description, p.description) PaymentDesc, €[tp.amount] Amount, 
COALESCE(lov.description, lsv.description, v.description, cc.description) PaymentDetail, 
tp.is_prepayment IsPrepayment FROM trans_payments tp JOIN payments p ON p.id = tp.payment_id 
LEFT JOIN transactions t ON t.id = tp.transaction_id 
LEFT JOIN lan_payments lop ON lop.field_name = 'DESCRIPTION' AND lop.language_id = !!CurrentLanguageID AND lop.parent_id = p.id 
LEFT JOIN lan_payments lsp ON lsp.field_name = 'DESCRIPTION' AND lsp.language_id = !!MainLanguageID AND lsp.parent_id = p.id 
LEFT JOIN vouchers v on v.id = tp.voucher_id 
LEFT JOIN lan_vouchers lov ON lov.field_name = 'DESCRIPTION' AND lov.language_id = !!CurrentLanguageID AND lov.parent_id = v.id 
LEFT JOIN lan_vouchers lsv ON lsv.field_name = 'DESCRIPTION' AND lsv.language_id = !!MainLanguageID AND lsv.parent_id = v.id 
LEFT JOIN credit_cards cc on cc.id = tp.credit_card_id 
WHERE tp.transaction_id IN (SELECT t.id FROM transactions t {GetFilter()})";

            return ApplyChangeRatio(sql, "t");
        }

        private string CreateTransVatsQuery()
        {
            // VatAmount and NetAmount are left NULL here and computed later in
            // UpdateVatsCalculatedFields. The join to trans_articles can repeat a VAT row once per
            // article, which the GROUP BY collapses back to one row.
            string sql = $@"SELECT tv.transaction_id TransactionId, v.code VatCode, COALESCE(lv1.description, lv2.description, v.description) VatDesc, 
v.vat_percent VatPercent, €[tv.gross_amount] GrossAmount, NULL VatAmount,NULL NetAmount
FROM trans_vats tv LEFT JOIN trans_articles ta on ta.transaction_id = tv.transaction_id AND ta.vat_id=tv.vat_id 
LEFT JOIN transactions t ON t.id = tv.transaction_id LEFT JOIN vats v ON v.id = tv.vat_id 
LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {Trl.LanguageCodeToHash(ReportLanguage)})
LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {Globals.MainMultilanguageLanguageID}) 
WHERE tv.transaction_id IN (SELECT t.id FROM transactions t {GetFilter()}) 
GROUP BY tv.transaction_id, v.code, COALESCE(lv1.description, lv2.description, v.description), v.vat_percent, €[tv.gross_amount]";

            return ApplyChangeRatio(sql, "t");
        }

        private string CreateTransTaxesQuery()
        {
            // This query is used only in the GST case. It reads the stored tax amounts and taxable
            // amounts directly, with no computation afterwards.
            string sql =
$@"SELECT tt.transaction_id TransactionId, v.code VatCode, COALESCE(lv1.description, lv2.description, v.description) VatDesc, 
 tt.tax_percent VatPercent, tt.article_tax ArticleTax, tt.taxable_amount TaxableAmount 
FROM trans_taxes tt LEFT JOIN vats v ON v.id = tt.vat_id 
LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {Trl.LanguageCodeToHash(ReportLanguage)}) 
LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {Globals.MainMultilanguageLanguageID}) 
WHERE tt.transaction_id IN (SELECT t.id FROM transactions t {GetFilter()}) ";
            return sql;
        }

        private void FillPaymentTypesList()
        {
            // The checked payment types limit which payments are offered, through a filter on
            // payments.payment_type.
            var selected = GetSelectedItems(clbPaymentTypes);
            var paymentSql =
                $@"SELECT payments.id, CAST(payments.code AS VARCHAR(30))||' '||COALESCE(lop.description, lsp.description, payments.description) 
FROM payments 
LEFT JOIN lan_payments lop ON lop.field_name = 'DESCRIPTION' AND lop.language_id = !!CurrentLanguageID AND lop.parent_id = payments.id 
LEFT JOIN lan_payments lsp ON lsp.field_name = 'DESCRIPTION' AND lsp.language_id = !!MainLanguageID AND lsp.parent_id = payments.id 
WHERE 1=1 {
                SqlHelper.GetIdListSqlFilter("payments.payment_type", selected)}ORDER BY payments.code";

            // Remember previous checked states
            selected = GetSelectedItems(clbPayments);
            // Change SQL settings
            clbPayments.ListFillSql = new[] { paymentSql };
            // Refill dependent list boxes
            clbPayments.FillListBox();
            // Restore checked states
            SetSelectedItems(clbPayments, selected);
        }

        /// <summary>
        /// Only items whose state is Checked are collected, and they are returned as ID strings so
        /// they can be compared after a refill.
        /// </summary>
        private StringCollection GetSelectedItems(DbCheckedListBox control)
        {
            var list = new StringCollection();

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem itemChecked in control.CheckedItems)
            {
                if (itemChecked.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    list.Add((itemChecked.Value as DbCheckedListBox.ListboxItem).ID.ToString());
                }
            }

            return list;
        }

        /// <summary>
        /// Every item is set explicitly to checked or unchecked, depending on whether its ID is in
        /// the collection. Items that are no longer listed simply drop out of the selection.
        /// </summary>
        private void SetSelectedItems(DbCheckedListBox control, StringCollection selectedItems)
        {
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in control.Items)
            {
                item.CheckState = selectedItems.Contains((item.Value as DbCheckedListBox.ListboxItem).ID.ToString())
                                    ? System.Windows.Forms.CheckState.Checked
                                    : System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Any change of payment type rebuilds the payments list and then updates the clear button.
        /// </summary>
        private void clbPaymentTypes_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            FillPaymentTypesList();
            EnableClearButton();
        }

        private void TransactionsListForm_Shown(object sender, EventArgs e)
        {
            // When the form is first shown, the combo is set to the logged-in operator's own
            // visibility criteria.
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        private int GetVisibilityCriteriaId()
        {
            // The operator's own criteria is the fallback when the combo holds no value.
            int visibilityCriteriaID = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visibilityCriteriaID = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return visibilityCriteriaID;
        }

        private void BindDbCheckedListEvent()
        {
            //All CheckBoxes Event handle
            foreach (var filterControl in CheckedListBoxes)
            {
                // Search text changes and check changes in every list box both update the clear
                // button.
                filterControl.SearchTextChanged += SearchTextChanged;
                filterControl.ItemCheck += ItemCheck;
            }
        }

        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        private void EnableClearButton()
        {
            bool enableSearchButton = false;

            foreach (var item in CheckedListBoxes)
            {
                // The loop stops at the first list box that has search text or a checked item. If
                // none has either, the button ends up disabled.
                enableSearchButton = !string.IsNullOrEmpty(item.SearchText) || item.GetSelectedItemsIDs().Count > 0;
                if (enableSearchButton)
                {
                    break;
                }
            }
            btnClear.Enabled = enableSearchButton;
        }
    }
}
