/*
 * Builds a parameter form for a report that groups sales into fixed-length time slots of the day.
 * When Start is pressed, PrepareReport turns any checked weekdays into a list of dates and builds
 * two SQL queries from the current control values: amounts per slot and guests per slot. It loads
 * both into one reused typed data set, then adds slot labels and percentage shares.
 * SetReportLayoutVariables copies the chosen parameters into the report header, and the report is
 * then executed. Changing the visibility combo refills the operator, shop and till lists. The
 * scheduled-report members forward to the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;

using QUAVORIX.SharedData;
using QUAVORIX.SharedData.MailParameters;

using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.TransactionTime
{
    /// <summary>
    /// Parameter form for the transaction-time report. It fills the Transaction and TransGuests
    /// tables of one reused data set and runs as an IScheduledReport.
    /// </summary>
    public class TransactionTimeForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Holds the designer-created components. Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        /// <summary>
        /// The criterion chosen here drives the shop macro in both queries and the text of the
        /// header label. When this combo is empty, GetVisibilityCriteriaId uses the operator's own
        /// criterion instead.
        /// </summary>
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
        /// <summary>
        /// Its DbValue is read as minutes after midnight, the same unit that DATE_MINUTES returns
        /// and that the 1439 bound in the queries uses.
        /// </summary>
        private DbTimeEdit edTimeTo;
        private DbTimeEdit edTimeFrom;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private DevExpress.XtraEditors.GroupControl gbShops;
        /// <summary>
        /// Selected shop IDs become a t.shop_id filter in both queries. When nothing is checked,
        /// the header shows "All".
        /// </summary>
        private DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl gbTills;
        private DbCheckedListBox clbTills;
        private DevExpress.XtraEditors.GroupControl gbOperators;
        private DbCheckedListBox clbOperators;
        /// <summary>
        /// Sets the slot length in minutes. The queries divide by this value, so
        /// edTimeRange_Validated replaces an empty or non-positive entry with 60.
        /// </summary>
        private DbTextEdit edTimeRange;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeRange;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
        private DevExpress.XtraEditors.GroupControl grpDays;
        /// <summary>
        /// Has no fill SQL. Its seven items are added in the constructor, and their IDs are
        /// DayOfWeek values.
        /// </summary>
        private DbCheckedListBox clbDays;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.GroupControl gbTableTimeOn;
        /// <summary>
        /// rbClosing and rbOpening share RadioGroupIndex 1, so checking one clears the other. The
        /// code only reads rbOpening.Checked, so Closing is simply the case where Opening is not
        /// checked.
        /// </summary>
        private DbCheckEdit rbClosing;
        private DbCheckEdit rbOpening;

        public override Type MasterReportType
        {
            // PrepareReport creates an instance of this same type.
            get { return typeof(TransactionTimeReport); }
        }

        /// <summary>
        /// This one instance is filled by every run. PrepareReport clears it before each run, and
        /// it is the DataSet that PrepareReport hands back.
        /// </summary>
        TransactionTimeDataSet transactionTimeDataSet = new TransactionTimeDataSet();

        public TransactionTimeForm()
        {
            InitializeComponent();

            // These lines run after InitializeComponent, so they replace the fixed dates the
            // designer assigns. A fresh form therefore reports on today only.
            this.edDateFrom.DbValue = DateTime.Now.Date;
            this.edDateTo.DbValue = DateTime.Now.Date;

            // The item IDs are the DayOfWeek values, so the cast back in PrepareReport matches
            // date.DayOfWeek.
            this.clbDays.Items.AddRange(new CheckedListBoxItem[]
                                                {
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Sunday, Trl.T("Sunday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Monday, Trl.T("Monday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Tuesday, Trl.T("Tuesday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Wednesday, Trl.T("Wednesday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Thursday, Trl.T("Thursday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Friday, Trl.T("Friday")), false),
                                                    new CheckedListBoxItem(new DbCheckedListBox.ListboxItem((int)DayOfWeek.Saturday, Trl.T("Saturday")), false)
                                                });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // This runs after base.OnLoad, so that CheckedListBoxes is available when the handlers
            // are attached.
            BindDbCheckedListEvent();

            // The shop list, the till list and the visibility combo are passed together to the
            // base form's currency-filter registration.
            this.RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
            this.IsMultiLanguageEnabled = true;
        }

        /// <summary>
        /// Returns the SQL for the Transaction table. Each row is one time slot, with its count of
        /// distinct transactions, its quantity sold and its amount. Shop, till, operator,
        /// visibility, date and time-window filters are added from the form's controls. The
        /// daysFilter argument from PrepareReport is either empty or a complete AND clause. It is
        /// appended after the time window and before GROUP BY.
        /// </summary>
        private string CreateTransactionQuery(string daysFilter)
        {
            // By default, Closing mode slots on t.trans_date and adds no extra join. joinString
            // fills placeholder {1} right after the shops join.
            string daySql;
            string transDate = "t.trans_date";
            string joinString = "";

            // With Opening checked, the time used is the table's opening time, falling back to the
            // transaction date when there is no trans_tables row. The same expression is used for
            // filtering, slotting and grouping.
            if (this.rbOpening.Checked)
            {
                transDate = "COALESCE(tt.opening_time, t.trans_date)";
                joinString = "LEFT JOIN trans_tables tt ON (tt.transaction_id = t.id) ";
            }

            // Each row is keyed by slot = FLOOR(minute of day / slot length). With a 60 minute
            // length, 13:45 (825 minutes) falls in slot 13. WeightPercent and SlotDescription come
            // back null and are filled in by ComputeAdditionalData. The final condition drops a
            // transaction whose linked parent or child transaction has a total equal to the
            // negative of its own.
            daySql = String.Format(
                    "SELECT FLOOR(DATE_MINUTES({0}) / " + SafeConvert.ToInt32(edTimeRange.Text) + ") TimeSlot, COUNT (DISTINCT t.id) NumTrans, SUM(ta.qty_weight) SoldArticles, SUM(€[ta.price+COALESCE(ta.discount,0)+COALESCE(ta.promotion_discount,0)]) TotalAmount, null WeightPercent, null SlotDescription " +
                    "FROM transactions t " +
                    "INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) " +
                    "INNER JOIN articles a ON (a.id = ta.article_id) " +
                    "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                    "LEFT JOIN operators o ON (o.id = t.operator_id) " +
                    "LEFT JOIN tills til ON (til.id = t.till_id) " +
                    "LEFT JOIN shops ON (shops.id = til.shop_id) {1} " +
                    "LEFT JOIN transaction_links tl ON t.id = tl.transaction_id AND tl.link_type=1\r\n" +
                    "\t          LEFT JOIN transactions ts ON tl.parent_till_id = ts.till_id AND tl.parent_trans_num = ts.trans_num AND tl.parent_trans_date = ts.trans_date\r\n" +
                    "\t          LEFT JOIN transaction_links tl2 ON t.till_id = tl2.parent_till_id AND tl2.parent_trans_num = t.trans_num AND tl2.parent_trans_date = t.trans_date AND tl2.link_type=1\r\n" +
                    "\t          LEFT JOIN transactions ts2 ON tl2.transaction_id = ts2.id " +
                    "WHERE t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                    "AND t.delete_operator_id IS null " +
                    "AND ta.qty_weight != 0 " +
                    "AND COALESCE(tcau.in_statistics,1) = 1 !!ShopsFilter " + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                    "AND ta.delete_operator_id IS null " +
                    "AND ta.causal_operator_id IS null " +
                    "AND a.article_type = 1 " + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                    SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) + SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                    "AND (COALESCE(ts.total_amount, ts2.total_amount, 0) <> -t.total_amount) ",
                    transDate, joinString
                );

            // Both bounds come from the time editors at the moment the query is built. A change
            // made later has no effect until the next run.
            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // When To is later than From, the window is one inclusive range inside the day.
            // Otherwise it wraps past midnight. For example, 22:00 to 02:00 (1320 to 120) becomes
            // "minutes >= 1320 OR minutes <= 120". Equal From and To also take this branch, which
            // covers the whole day.
            if (timeTo > timeFrom)
            {
                daySql += string.Format(@"AND (DATE_MINUTES({2}) >={0} AND DATE_MINUTES({2}) <={1}) ", timeFrom, timeTo, transDate);
            }
            else
            {
                // The parenthesis opened here is closed by the OR clause below, so these two
                // appends must stay paired.
                if (timeFrom >= 0)
                    daySql += string.Format(@"AND (DATE_MINUTES({1}) >= {0} ", timeFrom, transDate);

                // 1439 is the last minute of the day (23:59).
                if (timeTo <= 1439)
                    daySql += string.Format(@"OR DATE_MINUTES({1}) <= {0})", timeTo, transDate);
            }

            // The trailing space keeps the next keyword apart, because daysFilter ends with ")" or
            // is empty.
            daySql += daysFilter + " ";
            // This is the same slot expression used in the SELECT, so the groups match the
            // TimeSlot values the SELECT returns.
            daySql += string.Format(@"GROUP BY FLOOR(DATE_MINUTES({1}) / {0}) ",
                SafeConvert.ToInt32(edTimeRange.Text),
                transDate);

            // The rows are ordered by slot, so rows are in time order and Rows[0] in
            // ComputeAdditionalData is the earliest slot.
            daySql += "ORDER BY 1, 2 ";

            // The currency change ratio is applied to the amount query only, because the guests
            // query has no amounts.
            return this.ApplyChangeRatio(daySql, "t");
        }

        /// <summary>
        /// Returns the SQL for the TransGuests table: the total of guests_num per time slot. It
        /// uses the same date, article, causal, shop, till, operator, visibility and time-window
        /// filters as the amount query. The filters go inside a derived table, so the outer query
        /// only slots and sums.
        /// </summary>
        private string CreateTransactionGuestsQuery(string daysFilter)
        {
            string daySql = "";
            string transDate = "t.trans_date";
            // This is used only in Opening mode. In Closing mode the inner query selects
            // t.trans_date as is, so the derived table keeps a trans_date column and the outer
            // "t.trans_date" refers to that column.
            string transDateColumn = "";
            string joinString = "";

            if (this.rbOpening.Checked)
            {
                transDate = "COALESCE(tt.opening_time, t.trans_date)";
                // This names the opening_time alias column of the derived table "t", not a column
                // of the transactions table.
                transDateColumn = "t.opening_time";
                joinString = "LEFT JOIN trans_tables tt ON (tt.transaction_id = t.id) ";
            }
            
            // The inner DISTINCT leaves one row per transaction, so guests_num is counted once
            // even though the article join repeats the transaction. In Opening mode the inner
            // column is aliased opening_time, and the outer query slots and groups on
            // t.opening_time.
            daySql = String.Format(
                                "SELECT FLOOR(DATE_MINUTES({6}) / {0}) TimeSlot, SUM(COALESCE (t.guests_num, 0)) Guests " +
                                "FROM (SELECT DISTINCT t.id, t.guests_num, {4} " +
                                          "FROM transactions t " +
                                          "LEFT JOIN tills tl ON (tl.id = t.till_id) " +
                                          "LEFT JOIN shops ON shops.id=tl.shop_id " +
                                          "INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) " +
                                          "INNER JOIN articles a ON (a.id = ta.article_id) " +
                                          "LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
                                          "{5} " +
                                          "WHERE t.bookkeeping_date BETWEEN {1} " +
                                          "AND {2} " +
                                          "AND t.delete_operator_id IS NULL " +
                                          "AND ta.qty_weight != 0 " +
                                          "AND COALESCE(tcau.in_statistics,1) = 1 " +
                                          "AND ta.delete_operator_id IS null " +
                                          "AND ta.causal_operator_id IS null " +
                                          "AND a.article_type = 1 " +
                                          "{3} !!ShopsFilter " + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                                          VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString())
                                          + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
                                          + SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()),
                SafeConvert.ToInt32(edTimeRange.Text),
                SqlHelper.ToChar(edDateFrom.DbValue),
                SqlHelper.ToChar(edDateTo.DbValue),
                daysFilter,
                this.rbOpening.Checked ? transDate + " opening_time " : transDate,
                joinString,
                this.rbOpening.Checked ? transDateColumn : transDate
                );

            // These lines read the same time bounds as in CreateTransactionQuery, so both tables
            // cover the same window.
            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // The window logic matches CreateTransactionQuery. The clause uses transDate, which
            // can still see tt and the real columns because it runs inside the subquery.
            if (timeTo > timeFrom)
            {
                daySql += string.Format(@"AND (DATE_MINUTES({2}) >={0} AND DATE_MINUTES({2}) <={1}) ", timeFrom, timeTo, transDate);
            }
            else
            {
                if (timeFrom >= 0)
                    daySql += string.Format(@"AND (DATE_MINUTES({1})>={0} ", timeFrom, transDate);

                if (timeTo <= 1439)
                    daySql += string.Format(@"OR DATE_MINUTES({1})<={0})", timeTo, transDate);
            }

            // This closes the derived table "t" that was opened in the FROM clause. The time
            // conditions above must be appended before this line so that they fall inside the
            // subquery.
            daySql += string.Format(@") t GROUP BY FLOOR(DATE_MINUTES({1}) / {0}) ",
                                    SafeConvert.ToInt32(edTimeRange.Text),
                                    this.rbOpening.Checked ? transDateColumn : transDate);
            // Rows are sorted by slot first, and then by the guest total.
            daySql += "ORDER BY 1, 2 ";

            return daySql;
        }

        /// <summary>
        /// The report is executed only when PrepareReport succeeds. A false result, from a failed
        /// table load, leaves the screen as it is.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            DataSet data;
            XtraReport report;

            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true);
            }
        }

        /// <summary>
        /// Builds the report and its data in this order: a new report instance, a cleared data set,
        /// the weekday date filter, both queries, the table load, the derived columns, and then the
        /// header labels. Both out values are assigned before any return, so a false result still
        /// leaves them set.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            string daysFilter = "";

            TransactionTimeReport transactionTime = new TransactionTimeReport();
            // The data set is reused between runs, so it is cleared first to keep rows from a
            // previous run out of this report.
            this.transactionTimeDataSet.Clear();
            data = this.transactionTimeDataSet;
            report = transactionTime;
            // The currency label and the saved custom layout are applied to the new report before
            // any data is loaded.
            this.RegisterCurrencyLabel(transactionTime.xrlCurrency);
            this.cbCustomReports.LoadReportState(transactionTime);

            // A weekday filter becomes an explicit list of the matching bookkeeping dates within
            // the date range. When no day is checked, no day filter is added at all.
            if (this.clbDays.GetSelectedItemsIDs().Count > 0)
            {
                // The set removes duplicates, so each checked weekday is checked once per date.
                HashSet<DayOfWeek> weekDaySet = new HashSet<DayOfWeek>();

                foreach (CheckedListBoxItem item in this.clbDays.CheckedItems)
                {
                    // Each item's Value is the ListboxItem built in the constructor. Its ID casts
                    // back to the matching DayOfWeek.
                    DbCheckedListBox.ListboxItem dayOfTheWeek = (DbCheckedListBox.ListboxItem)item.Value;
                    weekDaySet.Add((DayOfWeek)dayOfTheWeek.ID);
                }

                List<DateTime> includedDates = new List<DateTime>();

                // Both ends of the date range are included. If From is later than To, no dates are
                // collected.
                for (DateTime date = this.edDateFrom.DateTime; date <= this.edDateTo.DateTime; date = date.AddDays(1))
                {
                    // Example: for a 14-day range that starts on a Monday, with only Monday
                    // checked, the first and eighth days are collected.
                    if (weekDaySet.Contains(date.DayOfWeek))
                    {
                        includedDates.Add(date);
                    }
                }

                if (includedDates.Count > 0)
                {
                    // The result looks like "AND t.bookkeeping_date IN (d1, d2)". A comma goes
                    // before every date except the first.
                    daysFilter = "AND t.bookkeeping_date IN (";
                    for (int i = 0; i < includedDates.Count; i++)
                    {
                        if (i != 0)
                        {
                            daysFilter += ", ";
                        }
                        // Each date is written by SqlHelper.TO_DATE, so the list is built as SQL
                        // date values rather than as plain text.
                        daysFilter += SqlHelper.TO_DATE(includedDates[i]);
                    }
                    daysFilter += ")";
                }
                else
                {
                    // No date in the range falls on a checked weekday, so "1=0" makes both queries
                    // return nothing. An empty IN () list would not be valid SQL.
                    daysFilter = "AND 1=0 ";
                }
            }

            // Both queries get the same daysFilter, so both tables cover the same dates. The names
            // "Transaction" and "TransGuests" are the data set tables that the rows go into.
            ReportQueries queries = new ReportQueries();
            queries.Add(this.transactionTimeDataSet, "Transaction", this.CreateTransactionQuery(daysFilter));
            queries.Add(this.transactionTimeDataSet, "TransGuests", this.CreateTransactionGuestsQuery(daysFilter));

            // The order matters here. Slot descriptions and shares can only be computed after both
            // tables have been filled.
            if (!this.SelectDataTables(queries))
                return false;
                        
            this.ComputeAdditionalData();
            // The header labels are filled last. They read only control values and the lookups,
            // not the loaded rows.
            this.SetReportLayoutVariables(transactionTime);

            return true;
        }

        /// <summary>
        /// Fills the two columns that the Transaction query returns as null. SlotDescription gets a
        /// clock range for every row. WeightPercent gets each slot's share of the total amount, and
        /// only when that total is positive.
        /// </summary>
        private void ComputeAdditionalData()
        {
            // With no rows there is nothing to describe or share out, and the return also keeps
            // the code below from reading Rows[0].
            if (this.transactionTimeDataSet.Transaction.Count == 0)
                return;

            decimal totalReportAmount = 0;

            // One pass both labels the rows and sums TotalAmount. The share loop below needs that
            // total before it can start.
            for (int i = 0; i < this.transactionTimeDataSet.Transaction.Count; i++)
            {
                TransactionTimeDataSet.TransactionRow row = this.transactionTimeDataSet.Transaction[i];

                // GetSlotDescription takes the slot length from edTimeRange, so the label matches
                // the length used in the query.
                row.SlotDescription = GetSlotDescription(row.TimeSlot);
                totalReportAmount += row.TotalAmount;
            }

            // When the total is zero or negative, WeightPercent stays null on every row, so there
            // is no division by zero or by a negative base.
            if (totalReportAmount > 0)
            {
                // This sum holds the rounded shares. It is needed so the gap to 100 can be found
                // after the loop.
                decimal totalWeightPercent = 0;
                for (int i = 0; i < this.transactionTimeDataSet.Transaction.Rows.Count; i++)
                {
                    // Each share is the slot's amount as a percent of the report total, rounded to
                    // two decimals.
                    decimal weightPercent = Math.Round(SafeConvert.ToDecimal(this.transactionTimeDataSet.Transaction.Rows[i]["TotalAmount"]) * 100 / totalReportAmount, 2);
                    // Example: amounts of 50, 30 and 20 give a total of 100 and shares of 50, 30
                    // and 20, which need no correction.
                    this.transactionTimeDataSet.Transaction.Rows[i]["WeightPercent"] = weightPercent;
                    totalWeightPercent += weightPercent;
                }
                // Each rounded share is added to the total, and the rounding gap is then added to
                // the first row so the shares add up to exactly 100. For example, three equal
                // slots give 33.33 each, a sum of 99.99, so the first row becomes 33.34.
                this.transactionTimeDataSet.Transaction.Rows[0]["WeightPercent"] = (decimal)this.transactionTimeDataSet.Transaction.Rows[0]["WeightPercent"] + 100 - totalWeightPercent;
            }
        }

        /// <summary>
        /// This turns a slot number back into a clock range. With a 90 minute length, slot 2 gives
        /// "03:00 - 04:30". Because only the time is printed, a slot that ends at midnight shows
        /// its end as 00:00.
        /// </summary>
        private string GetSlotDescription(int slot)
        {
            // Slot starts are counted in minutes from today's midnight. AddMinutes can pass
            // midnight for the last slot, but only the HH:mm part is printed.
            int minuteSlotAmount = SafeConvert.ToInt32(this.edTimeRange.DbValue);
            DateTime from = DateTime.Today.AddMinutes(minuteSlotAmount * slot);
            DateTime to = DateTime.Today.AddMinutes(minuteSlotAmount * (slot + 1));
            return from.ToString("HH:mm") + " - " + to.ToString("HH:mm");
        }

        /// <summary>
        /// Copies the chosen parameters into the report header labels. Each empty ID list is shown
        /// as the translated "All", and an unnamed parameter set is shown as "None".
        /// </summary>
        private void SetReportLayoutVariables(TransactionTimeReport report)
        {
            // The logo is set only when the base form has one. Otherwise the report keeps its own
            // picture.
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }

            report.xrlPrintedBy.Text = this.TranslateReport("Printed by {0} ", Globals.Operator["description"]);
            report.xrlParameter.Text = this.TranslateReport("{0}", string.IsNullOrEmpty(this.dbReportParameterSaver.ParameterSetName) ? TranslateReport("None") : this.dbReportParameterSaver.ParameterSetName);

            string shopList = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlShops.Text = shopList;

            string tillList = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = tillList;

            report.xrlRangeDate.Text = string.Format("{0} - {1}", this.edDateFrom.DateTime.ToString("d"), this.edDateTo.DateTime.ToString("d"));
            // The times come from the editors' Time values, written in the short time format.
            report.xrlRangeTime.Text = string.Format("{0:HH:mm} - {1:HH:mm}", this.edTimeFrom.Time.ToString("t"), this.edTimeTo.Time.ToString("t"));

            string operatorList = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = operatorList;
            report.xrlTimeRange.Text = string.Format("{0} Minutes", this.edTimeRange.Text);

            // This label shows which mode was used, because Opening mode slots on the table
            // opening time instead of the transaction date.
            report.xrlTableTimeOn.Text = this.rbOpening.Checked ? TranslateReport("Opening") : TranslateReport("Closing");

            // This looks up the code and description of the criterion chosen on the form.
            // GetVisibilityCriteriaId supplies the operator's own criterion when the combo is
            // empty.
            QUAVORIX.SharedData.DbData.DbDataRecord visibilityRecord = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", this.GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteria.Text = visibilityRecord["code"].ToString() + " " + visibilityRecord["description"].ToString();

            // This second lookup is always for the logged-in operator's own criterion, whatever is
            // chosen in the combo.
            QUAVORIX.SharedData.DbData.DbDataRecord visibilityOperatorRecord = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));
            report.xrlVisibility.Text = this.TranslateReport("Visibility: {0} ", visibilityOperatorRecord["description"].ToString());
        }

        /// <summary>
        /// The macros are switched to the chosen criterion only long enough to refill the operator,
        /// shop and till lists. They are then set back to the operator's own criterion, so later
        /// macro expansion uses that one again.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            // The order matters. The lists must be refilled while the chosen criterion's macros
            // are active, and the reset on the last line must come after all three refills.
            QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(cbVisibilityCriteria.DbValue.ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            this.clbOperators.FillListBox();
            this.clbShops.FillListBox();
            this.clbTills.FillListBox();
            QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// If nothing is chosen in the combo (DBNull), the logged-in operator's visibility
        /// criterion is used.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            // The operator's criterion is taken first, as the fallback value.
            int result = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

            if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
                result = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);

            return result;
        }

        /// <summary>
        /// Called once from OnLoad. Handlers are added, not replaced, so a second call would make
        /// each event run its handler twice.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox listBox in base.CheckedListBoxes)
            {
                listBox.SearchTextChanged += new EventHandler(SearchTextChanged);
                listBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(ItemCheck);
            }
        }

        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // This loops over every list the base form tracks, not only the shop, till and
            // operator lists.
            foreach (DbCheckedListBox listBox in base.CheckedListBoxes)
            {
                listBox.Clear();
            }
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        /// <summary>
        /// Clear stays enabled while any list has search text or at least one checked item.
        /// </summary>
        private void EnableClearButton()
        {
            bool enableClearButton = false;

            foreach (DbCheckedListBox listBox in base.CheckedListBoxes)
            {
                // The loop stops at the first list with search text or a checked item. The button
                // is disabled only when every list is empty.
                enableClearButton = (!string.IsNullOrEmpty(listBox.SearchText) || listBox.GetSelectedItemsIDs().Count > 0);
                if (enableClearButton)
                {
                    break;
                }
            }

            this.btnClear.Enabled = enableClearButton;
        }

        /// <summary>
        /// An empty or non-positive slot length is reset to 60, because the queries divide the
        /// minute of day by this value.
        /// </summary>
        private void edTimeRange_Validated(object sender, EventArgs e)
        {
            // The cast relies on the designer attaching this handler only to edTimeRange.
            DbTextEdit edit = (DbTextEdit)sender;
            // Example: "0" or "-15" is replaced by "60". A positive value such as "30" is kept as
            // entered.
            if (string.IsNullOrEmpty(edit.Text) || SafeConvert.ToInt32(edit.Text) <= 0)
            {
                edit.Text = "60";
            }
        }

        /// <summary>
        /// Setting the combo here raises EditValueChanged, so the lists are refilled for the
        /// operator's criterion once the form is shown.
        /// </summary>
        private void TransactionTimeForm_Shown(object sender, EventArgs e)
        {
            // This runs after OnLoad, once the form is first shown. The lists are then filled for
            // the operator's own criterion before the user picks another.
            this.cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }        
        
        #region IScheduledReport Members

        /// <summary>
        /// Each IScheduledReport member forwards to the base form member of the same name. A
        /// scheduled run therefore shares the form's naming, parameter, print, mail and export
        /// paths.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return base.ReportName; }
            set { base.ReportName = value; }
        }

        string IScheduledReport.ReportParameters
        {
            get { return base.ReportParameters; }
            set { base.ReportParameters = value; }
        }

        /// <summary>
        /// Printing, mailing and saving all go through the base form, so a scheduled run needs the
        /// same prepared report state as an interactive run.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            base.Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            base.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            base.SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            base.Save(path, format);
        }

        #endregion

        /// <summary>
        /// Releases the designer container only when disposing is true and it was created, then
        /// lets the base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVisibilityCriteria = new DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTimeTo = new DbTimeEdit();
            this.edTimeFrom = new DbTimeEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new DbDateEdit();
            this.edDateFrom = new DbDateEdit();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new DbCheckedListBox();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new DbCheckedListBox();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new DbCheckedListBox();
            this.edTimeRange = new DbTextEdit();
            this.lblTimeRange = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpDays = new DevExpress.XtraEditors.GroupControl();
            this.clbDays = new DbCheckedListBox();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.gbTableTimeOn = new DevExpress.XtraEditors.GroupControl();
            this.rbClosing = new DbCheckEdit();
            this.rbOpening = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDays)).BeginInit();
            this.grpDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTableTimeOn)).BeginInit();
            this.gbTableTimeOn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOpening.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(621, 505);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 505);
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
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(731, 52);
            this.lblTitle.Text = "Transaction Time Analysis";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(216, 495);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.EditValue = true;
            this.rdGroupPortrait.TabStop = true;
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.EditValue = false;
            this.rdGroupLandscape.TabStop = false;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(12, 175);
            this.lCustomReports.Size = new System.Drawing.Size(111, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(129, 175);
            this.cbCustomReports.Size = new System.Drawing.Size(222, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(129, 230);
            this.cbReportLanguage.Size = new System.Drawing.Size(96, 20);
            this.cbReportLanguage.TabIndex = 8;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(11, 233);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(370, 229);
            this.cbCurrency.Size = new System.Drawing.Size(111, 20);
            this.cbCurrency.TabIndex = 9;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(313, 232);
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(129, 148);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(222, 20);
            this.dbReportParameterSaver.TabIndex = 5;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblParametersSet.Location = new System.Drawing.Point(12, 145);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(111, 26);
            this.lblParametersSet.TabIndex = 14;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code,",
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
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(129, 204);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(222, 20);
            this.cbVisibilityCriteria.TabIndex = 6;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 201);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(111, 26);
            this.lblVisibilityCriteria.TabIndex = 16;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTimeTo.Location = new System.Drawing.Point(288, 85);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(76, 26);
            this.lblTimeTo.TabIndex = 9;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTimeFrom.Location = new System.Drawing.Point(288, 55);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(76, 26);
            this.lblTimeFrom.TabIndex = 7;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(370, 88);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(111, 20);
            this.edTimeTo.TabIndex = 2;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(370, 58);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(111, 20);
            this.edTimeFrom.TabIndex = 1;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateTo.Location = new System.Drawing.Point(12, 85);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(111, 26);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateFrom.Location = new System.Drawing.Point(12, 55);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(111, 26);
            this.lblDateFrom.TabIndex = 3;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(129, 88);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 6;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(129, 58);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(12, 270);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 214);
            this.gbShops.TabIndex = 10;
            this.gbShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 20);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(244, 192);
            this.clbShops.TabIndex = 0;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(268, 270);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(218, 214);
            this.gbTills.TabIndex = 11;
            this.gbTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 20);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(214, 192);
            this.clbTills.TabIndex = 0;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(495, 270);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(224, 214);
            this.gbOperators.TabIndex = 12;
            this.gbOperators.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 20);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(220, 192);
            this.clbOperators.TabIndex = 0;
            // 
            // edTimeRange
            // 
            this.edTimeRange.DbController = null;
            this.edTimeRange.DbFieldName = null;
            this.edTimeRange.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edTimeRange.EditValue = "60";
            this.edTimeRange.Location = new System.Drawing.Point(129, 118);
            this.edTimeRange.Name = "edTimeRange";
            this.edTimeRange.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edTimeRange.Properties.Appearance.Options.UseFont = true;
            this.edTimeRange.Properties.Appearance.Options.UseTextOptions = true;
            this.edTimeRange.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTimeRange.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTimeRange.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTimeRange.Properties.Mask.BeepOnError = true;
            this.edTimeRange.Properties.Mask.EditMask = "d";
            this.edTimeRange.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.edTimeRange.Size = new System.Drawing.Size(51, 20);
            this.edTimeRange.TabIndex = 4;
            this.edTimeRange.Validated += new System.EventHandler(this.edTimeRange_Validated);
            // 
            // lblTimeRange
            // 
            this.lblTimeRange.Appearance.Options.UseTextOptions = true;
            this.lblTimeRange.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeRange.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeRange.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTimeRange.Enabled = false;
            this.lblTimeRange.Location = new System.Drawing.Point(186, 119);
            this.lblTimeRange.Name = "lblTimeRange";
            this.lblTimeRange.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeRange.Size = new System.Drawing.Size(151, 19);
            this.lblTimeRange.TabIndex = 13;
            this.lblTimeRange.Text = "Minutes";
            this.lblTimeRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance.Options.UseBackColor = true;
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.label1.Location = new System.Drawing.Point(12, 115);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size = new System.Drawing.Size(111, 26);
            this.label1.TabIndex = 11;
            this.label1.Text = "Time Range";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpDays
            // 
            this.grpDays.Controls.Add(this.clbDays);
            this.grpDays.Location = new System.Drawing.Point(495, 55);
            this.grpDays.Name = "grpDays";
            this.grpDays.Size = new System.Drawing.Size(222, 172);
            this.grpDays.TabIndex = 3;
            this.grpDays.Text = "Days";
            // 
            // clbDays
            // 
            this.clbDays.CheckOnClick = true;
            this.clbDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbDays.ListFillSql = new string[0];
            this.clbDays.Location = new System.Drawing.Point(2, 20);
            this.clbDays.Name = "clbDays";
            this.clbDays.NullDescription = null;
            this.clbDays.SearchMinNumChars = 0;
            this.clbDays.SearchText = "";
            this.clbDays.SelectedIndex = -1;
            this.clbDays.Size = new System.Drawing.Size(218, 150);
            this.clbDays.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(114, 505);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 35);
            this.btnClear.TabIndex = 22;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // gbTableTimeOn
            // 
            this.gbTableTimeOn.Controls.Add(this.rbClosing);
            this.gbTableTimeOn.Controls.Add(this.rbOpening);
            this.gbTableTimeOn.Location = new System.Drawing.Point(370, 121);
            this.gbTableTimeOn.Name = "gbTableTimeOn";
            this.gbTableTimeOn.Size = new System.Drawing.Size(111, 80);
            this.gbTableTimeOn.TabIndex = 7;
            this.gbTableTimeOn.Text = "Table Time On";
            // 
            // rbClosing
            // 
            this.rbClosing.DbController = null;
            this.rbClosing.DbFieldName = null;
            this.rbClosing.DefaultValue = true;
            this.rbClosing.EditValue = true;
            this.rbClosing.Location = new System.Drawing.Point(15, 28);
            this.rbClosing.Name = "rbClosing";
            this.rbClosing.Properties.Caption = "Closing";
            this.rbClosing.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.rbClosing.Properties.RadioGroupIndex = 1;
            this.rbClosing.Size = new System.Drawing.Size(93, 19);
            this.rbClosing.TabIndex = 0;
            // 
            // rbOpening
            // 
            this.rbOpening.DbController = null;
            this.rbOpening.DbFieldName = null;
            this.rbOpening.Location = new System.Drawing.Point(15, 53);
            this.rbOpening.Name = "rbOpening";
            this.rbOpening.Properties.Caption = "Opening";
            this.rbOpening.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.rbOpening.Properties.RadioGroupIndex = 1;
            this.rbOpening.Size = new System.Drawing.Size(93, 19);
            this.rbOpening.TabIndex = 1;
            this.rbOpening.TabStop = false;
            // 
            // TransactionTimeForm
            // 
            this.ClientSize = new System.Drawing.Size(731, 552);
            this.Controls.Add(this.gbTableTimeOn);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.grpDays);
            this.Controls.Add(this.edTimeRange);
            this.Controls.Add(this.lblTimeRange);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.MenuText = "Transaction Time Analysis";
            this.Name = "TransactionTimeForm";
            this.ReportName = "Report Transaction Time Analysis";
            this.RibbonPageGroupName = "Sales";
            this.Text = "Report Transaction Time Analysis";
            this.Shown += new System.EventHandler(this.TransactionTimeForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.lblTimeRange, 0);
            this.Controls.SetChildIndex(this.edTimeRange, 0);
            this.Controls.SetChildIndex(this.grpDays, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.gbTableTimeOn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDays)).EndInit();
            this.grpDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTableTimeOn)).EndInit();
            this.gbTableTimeOn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbClosing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbOpening.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion        
    }
}
