/*
 * Collects the turnover report parameters, builds one SQL statement from them, loads the result
 * into a typed dataset and fills the printed header and footer. OnLoad fills the payment and
 * service-type lists by hand. The Start button calls PrepareReport, which calls
 * CreateTurnoverQuery, then SelectDataTables, and only on success SetReportLayoutVariables;
 * ExecuteReport then shows the report. Changing the visibility combo refills the operator, shop
 * and till lists under temporarily switched visibility macros. The IScheduledReport members
 * forward to the inherited report methods, so a scheduler can print, mail or save the report with
 * the same parameters.
 */
#region Using

using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using DevExpress.Utils;

#endregion

namespace Report.OrderAndDelivery.Turnover
{
    /// <summary>
    /// Parameters form of the turnover report.
    /// </summary>
    public class TurnoverReportForm : ReportParameterForm, IScheduledReport
    {
        #region Init form

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl gcOperators;
        private DbCheckedListBox clbOperators;
        private DbCheckEdit chkGroupByShops;
        private DbCheckEdit chkGroupByPayments;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl gcTills;
        private DbCheckedListBox clbTills;
        private DevExpress.XtraEditors.GroupControl gcPayments;
        private DbCheckedListBox clbPayments;
        /// <summary>
        /// Chooses which date column the query filters on. Its designer default is true, so the
        /// bookkeeping date applies unless the user unticks it.
        /// </summary>
        private DbCheckEdit chkBookkepingDate;
        private QUAVORIXLabelControl lblTimeTo;
        private QUAVORIXLabelControl lblTimeFrom;
        private DbTimeEdit edTimeTo;
        private DbTimeEdit edTimeFrom;
        /// <summary>
        /// Its DbValue drives both the shop macro added to the query and the macros used when the
        /// operator, shop and till lists are refilled.
        /// </summary>
        protected DbComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIXLabelControl lblParametersSet;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblDateFrom;
        private DbReportParameterSaver dbReportParameterSaver;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private DbCheckEdit chkGroupByOperators;
        private DevExpress.XtraEditors.GroupControl gcServiceTypes;
        private DbCheckedListBox clbServiceTypes;
        private DbCheckEdit chkGroupByServiceTypes;

        /// <summary>
        /// Initializes a new instance of the TurnoverReportForm.
        /// </summary>
        public TurnoverReportForm()
        {
            // Creates the controls and wires the Start click, the bookkeeping-date toggle, the
            // visibility combo change and the Shown event.
            InitializeComponent();
        }



        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the dates and list items set below are applied after
            // it.
            base.OnLoad(e);

            // Both dates start at today, overriding the fixed designer dates.
            this.edDateFrom.DbValue = DateTime.Now.Date;
            this.edDateTo.DbValue = DateTime.Now.Date;

            // Aggiungo i pagamenti
            DbDataTable pays = Globals.SelectTable(
            "SELECT p.id, COALESCE( " +
            " (SELECT lan_payments.description FROM lan_payments " +
              " WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID.ToString() + ")), " +
            " (SELECT lan_payments.description FROM lan_payments " +
              " WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ")), " +
            " p.description) description " +
            " FROM payments p " +
            " ORDER BY code, id");
            // Payment descriptions prefer the current language, then the main multilanguage
            // language, then the plain description.
            if (pays != null)
            {
                // A null result from SelectTable leaves the payment list empty. Each item's value
                // is the payment id as a string, which CreateTurnoverQuery later passes to the
                // p.id filter.
                for (int i = 0; i < pays.RecordCount; i++)
                {
                    DbDataRecord pay = pays.GetRecord(i);
                    // The designer gives clbPayments an empty ListFillSql, so these items come
                    // only from this loop.
                    this.clbPayments.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(pay["id"].ToString(), pay["description"].ToString()));
                }
            }

            // Aggiungo i ond_type
            this.clbServiceTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("1", Trl.T("Dine In")));
            // Item values "1", "2", "3" must match the ond_type codes used in the query's CASE
            // expressions.
            this.clbServiceTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("2", Trl.T("Take Away")));
            // clbServiceTypes also has an empty ListFillSql, so these three items are its whole
            // content.
            this.clbServiceTypes.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem("3", Trl.T("Delivery")));

        }

        #endregion

        #region Print and Print Preview

        /// <summary>
        /// Builds the whole turnover SQL from fragments joined with no separator, so every fragment
        /// after the first must start with a space or its own leading keyword. Rows come one per
        /// transaction, ordered by t.id; grouping and summing are done from group_id and
        /// group_desc, not with SQL GROUP BY.
        /// </summary>
        private string CreateTurnoverQuery()
        {
            //BUILD GROUP BY PART
            string group_by = "";
            // Every fragment added here starts with " || ", so the SELECT can wrap it as ('' ...)
            // group_desc. With no grouping box ticked, both strings stay empty: every row gets
            // group_id "/" and group_desc "", and the data forms a single group.
            string all_group_by_levels_description = "";

            // group_by grows in a fixed order (shop, operator, payment, service type), and the
            // result is prefixed with '/', so a shop 4 with operator 9 gives the key "//4/9".
            // Changing the order changes every group key.
            if (this.chkGroupByShops.Checked)
            {
                group_by += " || '/' || CAST(shops.id AS VARCHAR(30))";
                // The "; " separator is only inserted between levels, never before the first one,
                // so a single level reads "Shop: 1 Main" with no leading separator.
                if (all_group_by_levels_description.Length > 0) all_group_by_levels_description += " || '; '";
                // Translated captions are embedded as SQL literals, so single quotes are doubled
                // to keep the statement valid.
                all_group_by_levels_description += " || '" + Trl.TL("Shop", this.ReportLanguage).Replace("'", "''") + ": ' || CAST(shops.code AS VARCHAR(30)) || ' ' || shops.description";
            }
            // Operator is always the second level of the key, after the shop level when that one
            // is present.
            if (this.chkGroupByOperators.Checked)
            {
                group_by += " || '/' || CAST(op.id AS VARCHAR(30))";
                if (all_group_by_levels_description.Length > 0) all_group_by_levels_description += " || '; '";
                all_group_by_levels_description += " || '" + Trl.TL("Operator", this.ReportLanguage).Replace("'", "''") + ": ' || CAST(op.code AS VARCHAR(30)) || ' ' || op.description";
            }
            // Payment grouping also makes byPayment true, which joins tp and p. Without that join
            // the p.id used here would be undefined.
            if (this.chkGroupByPayments.Checked)
            {
                // Transactions with no payment row get id 999 in the key so they still form their
                // own group, and are labelled with the translated "None" in the description.
                group_by += " || '/' || CAST(COALESCE(p.id,999) AS VARCHAR(30))";
                if (all_group_by_levels_description.Length > 0) all_group_by_levels_description += " || '; '";
                all_group_by_levels_description +=
                    " || '" + Trl.TL("Payment", this.ReportLanguage).Replace("'", "''") + ": ' || COALESCE((SELECT lan_payments.description FROM lan_payments " +
                    "WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Trl.CurrentLanguageID + ")), " +
                    "(SELECT lan_payments.description FROM lan_payments " +
                        "WHERE (lan_payments.parent_id = p.id) AND (lan_payments.field_name = 'DESCRIPTION') AND (lan_payments.language_id = " + Globals.MainMultilanguageLanguageID + ")), " +
                    "p.description, '" + Trl.TL("None", this.ReportLanguage).Replace("'", "''") + "')";
            }
            // The key uses the codes '1', '2' and '3', not the raw ond_type, so a null or
            // unexpected type joins the dine-in group.
            if (this.chkGroupByServiceTypes.Checked)
            {
                // Any ond_type other than 2 or 3, including null, is reported as dine-in (1); the
                // same mapping is used by the "tipo" column and the service-type filter through
                // COALESCE(t.ond_type, 1).
                group_by += " || '/' || (CASE WHEN (t.ond_type = 2) THEN '2' WHEN (t.ond_type = 3) THEN '3' ELSE '1' END)";
                if (all_group_by_levels_description.Length > 0) all_group_by_levels_description += " || '; '";
                // The level caption is translated into the report language. The three type names
                // use Trl.T, the same calls that label the service-type list in OnLoad. The
                // placeholders sit inside SQL quotes, so each name has its quotes doubled before
                // formatting.
                all_group_by_levels_description += string.Format(
                    " || '" + Trl.TL("Service type", this.ReportLanguage).Replace("'", "''") + ": ' || (CASE WHEN (t.ond_type = 2) THEN '{0}' WHEN (t.ond_type = 3) THEN '{1}' ELSE '{2}' END)",
                    Trl.T("Take Away").Replace("'", "''"), Trl.T("Delivery").Replace("'", "''"), Trl.T("Dine In").Replace("'", "''"));
            }

            //Payments
            string cash = "(payments.payment_type=1)";
            // These conditions go inside correlated subqueries over trans_payments joined to
            // payments. They must therefore name the unaliased tables payments and trans_payments,
            // not p or tp.
            string credit_card = "(payments.payment_type=3)";
            // Cards with payment_type 2 count only when they are not prepayments; prepaid card
            // amounts fall into "other" because "other" is the negation of all three conditions.
            string card = "((payments.payment_type=2) AND (trans_payments.is_prepayment=0))";

            // Gross and discount skip deleted article rows, and each sum falls back to 0 when a
            // transaction has no matching rows; discounts are negated so they add up as positive
            // values.
            bool byPayment = this.chkGroupByPayments.Checked || this.clbPayments.CheckedItems.Cast<CheckedListBoxItem>().Any(item => item.CheckState == CheckState.Checked);
            // Fragments run in order: the SELECT columns, FROM, the joins, then WHERE. The filters
            // added below follow WHERE, so each one must begin with its own AND.
            List<string> lessql = new List<string>()
            {
                     $"SELECT ('/'{group_by}) group_id",
                    $", (''{all_group_by_levels_description}) group_desc",
                    $", (CAST(shops.code AS VARCHAR(30)) || ' ' || shops.description) shop",
                    $", (CAST(tills.code AS VARCHAR(30)) || ' ' || tills.description) till",
                    $", (CAST(op.code AS VARCHAR(30)) || ' ' || op.description) operator",
                    $", COALESCE(t.ond_type, 1) tipo",
                    $", COALESCE((SELECT SUM(COALESCE(price,0)) FROM trans_articles WHERE (trans_articles.transaction_id = t.id) and (trans_articles.delete_operator_id is null)), 0) gross",
                    $", COALESCE((SELECT SUM(COALESCE(-discount,0)+COALESCE(-promotion_discount,0)) FROM trans_articles WHERE (trans_articles.transaction_id = t.id) and (trans_articles.delete_operator_id is null)), 0) discount",
                    $", COALESCE((SELECT SUM(CASE WHEN {cash} THEN trans_payments.amount ELSE 0 END) FROM trans_payments JOIN payments ON (trans_payments.payment_id = payments.id) WHERE (trans_payments.transaction_id = t.id)), 0) cash",
                    $", COALESCE((SELECT SUM(CASE WHEN {credit_card} THEN trans_payments.amount ELSE 0 END) FROM trans_payments JOIN payments ON (trans_payments.payment_id = payments.id) WHERE (trans_payments.transaction_id = t.id)), 0) credit_card",
                    $", COALESCE((SELECT SUM(CASE WHEN {card} THEN trans_payments.amount ELSE 0 END) FROM trans_payments JOIN payments ON (trans_payments.payment_id = payments.id) WHERE (trans_payments.transaction_id = t.id)), 0) card",
                    $", COALESCE((SELECT SUM(CASE WHEN NOT({cash} OR {credit_card} OR {card}) THEN trans_payments.amount ELSE 0 END) FROM trans_payments JOIN payments ON (trans_payments.payment_id = payments.id) WHERE (trans_payments.transaction_id = t.id)), 0) other",
                     " FROM transactions t ", 
                     " LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) ", 
                     " LEFT JOIN operators op ON (op.id = t.operator_id)",
                     " LEFT JOIN shops ON (shops.id = t.shop_id)", 
                     " LEFT JOIN tills ON (tills.id = t.till_id)",
                     // The payments the grouping by payment and the payment filter name as p (none: 999),
                     // joined for them only: otherwise a sale paid in two payments counts once.
                     byPayment ? " LEFT JOIN trans_payments tp ON (tp.transaction_id = t.id) LEFT JOIN payments p ON (p.id = tp.payment_id)" : "",
                    @" WHERE (t.delete_operator_id is null) AND (COALESCE(tcau.in_statistics, 1) = 1) "
            };


            #region Filters

            // With bookkeeping date checked, only the date range applies and the time window is
            // ignored, matching the time editors being disabled in
            // chkBookkepingDate_CheckedChanged.
            if (chkBookkepingDate.Checked)
            {
                // TRUNCDATE drops the time part, so both ends are whole days and inclusive. A From
                // and To of the same day keeps that entire day.
                lessql.Add(" AND (TRUNCDATE(t.bookkeeping_date) BETWEEN " + SqlHelper.ToChar(this.edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(this.edDateTo.DbValue) + ")");
            }
            else
            {
                // The same inclusive whole-day range applies here to the transaction date, before
                // the time window narrows it further.
                lessql.Add(" AND (TRUNCDATE(t.trans_date) BETWEEN " + SqlHelper.ToChar(this.edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(this.edDateTo.DbValue) + ")");
                // Time editors hold minutes since midnight as integers, which is what DATE_MINUTES
                // on t.trans_date is compared against; the From default is 0 and the To default is
                // 1439, so the whole day is the default.
                int tfrom = System.Convert.ToInt32(this.edTimeFrom.DbValue);
                // DbValue is converted to an int. With the defaults 0 and 1439, tto >= tfrom
                // holds, and the filter keeps 0 to 1439, the whole day.
                int tto = System.Convert.ToInt32(this.edTimeTo.DbValue);
                // When the end time is earlier than the start time, the window wraps past
                // midnight, so the filter keeps everything outside the gap between them. Example:
                // from 1320 (22:00) to 120 (02:00) keeps minutes from 1320 onward and up to 120,
                // and drops 121 to 1319.
                if (tto >= tfrom)
                    lessql.Add(string.Format(
                        " AND (DATE_MINUTES(t.trans_date)>={0} AND DATE_MINUTES(t.trans_date)<={1})", tfrom, tto));
                else
                    lessql.Add(string.Format(
                        " AND NOT(DATE_MINUTES(t.trans_date)>{0} AND DATE_MINUTES(t.trans_date)<{1})", tto, tfrom));
            }

            // The visibility macro narrows shops to those allowed by the chosen visibility
            // criteria, independently of any shops ticked in the list.
            lessql.Add(" " + VisibilityAnalyser.GetShopIDMacroFromVisibility(this.cbVisibilityCriteria.DbValue.ToString()));
            // Shops, tills and operators are filtered on the transaction's own columns.
            // SetReportLayoutVariables reads the same GetSelectedItemsIDs for the header, so the
            // printed filter matches the query.
            lessql.Add(SqlHelper.GetIdListSqlFilter("t.shop_id", this.clbShops.GetSelectedItemsIDs()));
            lessql.Add(SqlHelper.GetIdListSqlFilter("t.till_id", this.clbTills.GetSelectedItemsIDs()));
            lessql.Add(SqlHelper.GetIdListSqlFilter("t.operator_id", this.clbOperators.GetSelectedItemsIDs()));

            // Only fully checked items are used; if none are checked, the filter helper gets an
            // empty list.
            StringCollection pays = new StringCollection();
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.clbPayments.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                    pays.Add(item.Value.ToString());
            }
            // The test that sets byPayment checks the same condition as this loop: any fully
            // checked payment. So whenever pays is not empty, the join that defines p is present.
            lessql.Add(SqlHelper.GetIdListSqlFilter("p.id", pays));

            // Collects the service-type codes the same way as the payments, ignoring items that
            // are not fully checked.
            StringCollection idots = new StringCollection();
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.clbServiceTypes.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                    idots.Add(item.Value.ToString());
            }
            // Service-type values "1", "2", "3" are matched against the same COALESCE used for
            // "tipo", so null ond_type rows match the dine-in choice.
            lessql.Add(SqlHelper.GetIdListSqlFilter("COALESCE(t.ond_type, 1)", idots));

            // ORDER BY must be the last fragment. A filter added after it would follow ORDER BY
            // and break the statement.
            lessql.Add(" ORDER BY t.id" );

            #endregion


            return string.Join("", lessql.ToArray());

            
        }

        /// <summary>
        /// Fills header and footer labels of the report from the current filter values, in the
        /// report language.
        /// </summary>
        private void SetReportLayoutVariables(TurnoverReport report)
        {
            // Without a logo set on the form, the report keeps the image from its own layout.
            if (this.ReportLogo != null) report.xpbLogo.Image = this.ReportLogo;

            // INFO HEADER
            if (this.chkBookkepingDate.Checked)
                report.xrlDateTime.Text = Trl.TL(@"Bookkeping date: {0} - {1}", this.ReportLanguage, ((this.edDateFrom.DateTime.ToString("d"))), (this.edDateTo.DateTime.ToString("d")));
            else
                report.xrlDateTime.Text = Trl.TL(@"Date: {0} - {1} Time: {2} - {3}", this.ReportLanguage, ((this.edDateFrom.DateTime.ToString("d"))), ((this.edDateTo.DateTime.ToString("d"))),
                    ((this.edTimeFrom.Time.ToString("t"))), ((this.edTimeTo.Time.ToString("t"))));
            // The same three lists filter the query. When nothing is selected, the text passed as
            // "All" is expected as the fallback label.
            report.xrlShops.Text = Trl.TL("Shops: {0}", this.ReportLanguage, ReportParameterForm.GetCodesFromIDs("shops", this.clbShops.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true));
            report.xrlTills.Text = Trl.TL("Tills: {0}", this.ReportLanguage, ReportParameterForm.GetCodesFromIDs("tills", this.clbTills.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true));
            report.xrlOperators.Text = Trl.TL("Operators: {0}", this.ReportLanguage, ReportParameterForm.GetCodesFromIDs("operators", this.clbOperators.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true));
            // pname is built from the checked descriptions joined by ", ". It is reused for the
            // service types after being cleared.
            string pname = "";
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.clbPayments.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    if (pname.Length == 0) pname = item.Description;
                    else pname += ", " + item.Description;
                }
            }
            // With no payment selected, the header reads "All", matching a query that applies no
            // payment filter.
            if (pname.Length == 0) pname = Trl.TL("All", this.ReportLanguage);
            // The "Payments: " caption is translated with an empty argument, and the built list is
            // appended after it.
            report.xrlPayments.Text = Trl.TL("Payments: ", this.ReportLanguage, "") + pname;
            // Cleared here so the service-type list does not start with the payment names.
            pname = "";
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in this.clbServiceTypes.CheckedItems)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    if (pname.Length == 0) pname = item.Description;
                    else pname += ", " + item.Description;
                }
            }
            if (pname.Length == 0) pname = Trl.TL("All", this.ReportLanguage);
            report.xrlServiceTypes.Text = Trl.TL("Service types: ", this.ReportLanguage, "") + pname;

            // FOOTER
            if (!this.chkGroupByShops.Checked && !this.chkGroupByOperators.Checked && !this.chkGroupByPayments.Checked && !this.chkGroupByServiceTypes.Checked)
                report.xrTableCell29.BackColor = report.xrlVisibility.BackColor;
            // The footer names the logged-in operator, not any operator chosen in the filters.
            report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", this.ReportLanguage, Globals.Operator["code"], Globals.Operator["description"]);
            // The footer shows the logged-in operator's own visibility criteria, not the one
            // picked in the combo.
            DbDataRecord rec = Globals.SelectRecord("SELECT * FROM visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]?.ToString());
            // Uses the record read just above for the operator's own criteria.
            report.xrlVisibility.Text = string.Format("{0} {1}", rec["code"], rec["description"]);
        }

        /// <summary>
        /// The report runs only when PrepareReport returns true, that is, when the data selection
        /// succeeded.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            if (PrepareReport(out XtraReport report, out DataSet data))
                ExecuteReport(report, data, true, null, true);
        }



        /// <summary>
        /// The report and data are assigned before the select runs, so both out values are set even
        /// when loading fails and false is returned.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            DataSet1 dataSet = new DataSet1();
            ReportQueries queries = new ReportQueries();

            // The query goes into the dataset's "turnover_data" table, which the report reads.
            queries.Add(dataSet, "turnover_data", this.CreateTurnoverQuery());
            TurnoverReport tReport = new TurnoverReport();
            report = tReport;
            data = dataSet;

            // On failure, the header and footer labels are left unset, and the caller does not run
            // the report.
            if (!this.SelectDataTables(queries))
                return false;

            // Labels are filled only after a successful load, from the same control values that
            // built the query.
            SetReportLayoutVariables(tReport);
            return true;
        }


        #endregion

        private void ParametersForm_Shown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The master visibility macros are switched to the chosen criteria only while the
        /// operator, shop and till lists refill, then restored to the operator's own criteria so
        /// other code keeps seeing those.
        /// </summary>
        private void cbVisibilityCriteria_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // change master visibility ipdatre dipendent visibility controls
            VisibilityAnalyser.RefreshVisibilityMacros(SafeConvert.ToString(this.cbVisibilityCriteria.DbValue), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            // The !!VisibilityChildFilter and !!ShopsFilter macros in these lists' ListFillSql
            // expand with the criteria just set. The till list also uses !!ShopsFilter, so it
            // narrows together with the shops.
            this.clbOperators.FillListBox();
            this.clbShops.FillListBox();
            this.clbTills.FillListBox();
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// Time limits only apply to transaction date filtering, so they are disabled while
        /// bookkeeping date is in use.
        /// </summary>
        private void chkBookkepingDate_CheckedChanged(object sender, EventArgs e)
        {
            this.edTimeFrom.Enabled = !this.chkBookkepingDate.Checked;
            this.edTimeTo.Enabled = !this.chkBookkepingDate.Checked;
        }


        #region Component Designer generated code

        /// <summary>
        /// The container is disposed only on an explicit dispose and when it exists; the base form
        /// is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code. Besides layout, it sets each list's fill SQL, the bookkeeping default of
        /// true, and the To-time default of 1439. The visibility combo lists criteria whose
        /// category applies to reports; a criterion with no category counts as applying because of
        /// COALESCE(apply_reports, 1).
        /// </summary>
        private void InitializeComponent()
        {
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new DbCheckedListBox();
            this.chkGroupByShops = new DbCheckEdit();
            this.chkGroupByPayments = new DbCheckEdit();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new DbCheckedListBox();
            this.gcTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new DbCheckedListBox();
            this.gcPayments = new DevExpress.XtraEditors.GroupControl();
            this.clbPayments = new DbCheckedListBox();
            this.chkBookkepingDate = new DbCheckEdit();
            this.lblTimeTo = new QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIXLabelControl();
            this.edTimeTo = new DbTimeEdit();
            this.edTimeFrom = new DbTimeEdit();
            this.cbVisibilityCriteria = new DbComboBox();
            this.lblVisibilityCriteria = new QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIXLabelControl();
            this.lblDateTo = new QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIXLabelControl();
            this.dbReportParameterSaver = new DbReportParameterSaver();
            this.edDateTo = new DbDateEdit();
            this.edDateFrom = new DbDateEdit();
            this.chkGroupByOperators = new DbCheckEdit();
            this.gcServiceTypes = new DevExpress.XtraEditors.GroupControl();
            this.clbServiceTypes = new DbCheckedListBox();
            this.chkGroupByServiceTypes = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
            this.gcTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).BeginInit();
            this.gcPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBookkepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).BeginInit();
            this.gcServiceTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByServiceTypes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(575, 479);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 479);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Size = new System.Drawing.Size(694, 52);
            this.lblTitle.Text = "Turnover Report";
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(17, 318);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(316, 109);
            this.gcOperators.TabIndex = 74;
            this.gcOperators.Text = "Operators";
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
            this.clbOperators.Location = new System.Drawing.Point(2, 21);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(312, 86);
            this.clbOperators.TabIndex = 24;
            // 
            // chkGroupByShops
            // 
            this.chkGroupByShops.DbController = null;
            this.chkGroupByShops.DbFieldName = null;
            this.chkGroupByShops.Location = new System.Drawing.Point(17, 284);
            this.chkGroupByShops.Name = "chkGroupByShops";
            this.chkGroupByShops.Properties.Caption = "Group by shops";
            this.chkGroupByShops.Size = new System.Drawing.Size(265, 19);
            this.chkGroupByShops.TabIndex = 85;
            // 
            // chkGroupByPayments
            // 
            this.chkGroupByPayments.DbController = null;
            this.chkGroupByPayments.DbFieldName = null;
            this.chkGroupByPayments.Location = new System.Drawing.Point(363, 433);
            this.chkGroupByPayments.Name = "chkGroupByPayments";
            this.chkGroupByPayments.Properties.Caption = "Group by payments";
            this.chkGroupByPayments.Size = new System.Drawing.Size(181, 19);
            this.chkGroupByPayments.TabIndex = 86;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(17, 169);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(316, 109);
            this.gcShops.TabIndex = 88;
            this.gcShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.clbShops.Location = new System.Drawing.Point(2, 21);
            this.clbShops.Name = "clbShops";
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(312, 86);
            this.clbShops.TabIndex = 24;
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(363, 169);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(311, 109);
            this.gcTills.TabIndex = 89;
            this.gcTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter",
        "ORDER BY tills.code"};
            this.clbTills.Location = new System.Drawing.Point(2, 21);
            this.clbTills.Name = "clbTills";
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(307, 86);
            this.clbTills.TabIndex = 24;
            // 
            // gcPayments
            // 
            this.gcPayments.Controls.Add(this.clbPayments);
            this.gcPayments.Location = new System.Drawing.Point(363, 318);
            this.gcPayments.Name = "gcPayments";
            this.gcPayments.Size = new System.Drawing.Size(150, 109);
            this.gcPayments.TabIndex = 90;
            this.gcPayments.Text = "Payments";
            // 
            // clbPayments
            // 
            this.clbPayments.CheckOnClick = true;
            this.clbPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPayments.ListFillSql = new string[0];
            this.clbPayments.Location = new System.Drawing.Point(2, 21);
            this.clbPayments.Name = "clbPayments";
            this.clbPayments.SearchMinNumChars = 0;
            this.clbPayments.SelectedIndex = -1;
            this.clbPayments.Size = new System.Drawing.Size(146, 86);
            this.clbPayments.TabIndex = 24;
            // 
            // chkBookkepingDate
            // 
            this.chkBookkepingDate.DbController = null;
            this.chkBookkepingDate.DbFieldName = null;
            this.chkBookkepingDate.DefaultValue = true;
            this.chkBookkepingDate.Location = new System.Drawing.Point(446, 55);
            this.chkBookkepingDate.Name = "chkBookkepingDate";
            this.chkBookkepingDate.Properties.Caption = "Bookkeping date";
            this.chkBookkepingDate.Size = new System.Drawing.Size(228, 19);
            this.chkBookkepingDate.TabIndex = 99;
            this.chkBookkepingDate.CheckedChanged += new System.EventHandler(this.chkBookkepingDate_CheckedChanged);
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Location = new System.Drawing.Point(254, 88);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Size = new System.Drawing.Size(72, 26);
            this.lblTimeTo.TabIndex = 97;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Location = new System.Drawing.Point(254, 52);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Size = new System.Drawing.Size(72, 26);
            this.lblTimeFrom.TabIndex = 95;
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
            this.edTimeTo.Location = new System.Drawing.Point(332, 91);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
    new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 98;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(332, 55);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 96;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "CAST(VISIBILITY_CRITERIA.code AS VARCHAR(30)) ||' '|| ",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter",
        "ORDER BY VISIBILITY_CRITERIA.code"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(116, 129);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.Properties.PopupSizeable = true;
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(217, 20);
            this.cbVisibilityCriteria.TabIndex = 105;
            this.cbVisibilityCriteria.SelectedIndexChanged += new System.EventHandler(this.cbVisibilityCriteria_SelectedIndexChanged_1);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(20, 126);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(88, 26);
            this.lblVisibilityCriteria.TabIndex = 104;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Location = new System.Drawing.Point(339, 126);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(100, 26);
            this.lblParametersSet.TabIndex = 102;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Location = new System.Drawing.Point(20, 88);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 93;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Location = new System.Drawing.Point(20, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 91;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(442, 129);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 103;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(116, 91);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 94;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(116, 55);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 92;
            // 
            // chkGroupByOperators
            // 
            this.chkGroupByOperators.DbController = null;
            this.chkGroupByOperators.DbFieldName = null;
            this.chkGroupByOperators.Location = new System.Drawing.Point(17, 433);
            this.chkGroupByOperators.Name = "chkGroupByOperators";
            this.chkGroupByOperators.Properties.Caption = "Group by operators";
            this.chkGroupByOperators.Size = new System.Drawing.Size(265, 19);
            this.chkGroupByOperators.TabIndex = 106;
            // 
            // gcServiceTypes
            // 
            this.gcServiceTypes.Controls.Add(this.clbServiceTypes);
            this.gcServiceTypes.Location = new System.Drawing.Point(524, 318);
            this.gcServiceTypes.Name = "gcServiceTypes";
            this.gcServiceTypes.Size = new System.Drawing.Size(150, 109);
            this.gcServiceTypes.TabIndex = 108;
            this.gcServiceTypes.Text = "Service types";
            // 
            // clbServiceTypes
            // 
            this.clbServiceTypes.CheckOnClick = true;
            this.clbServiceTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbServiceTypes.ListFillSql = new string[0];
            this.clbServiceTypes.Location = new System.Drawing.Point(2, 21);
            this.clbServiceTypes.Name = "clbServiceTypes";
            this.clbServiceTypes.SearchMinNumChars = 0;
            this.clbServiceTypes.SelectedIndex = -1;
            this.clbServiceTypes.Size = new System.Drawing.Size(146, 86);
            this.clbServiceTypes.TabIndex = 24;
            // 
            // chkGroupByServiceTypes
            // 
            this.chkGroupByServiceTypes.DbController = null;
            this.chkGroupByServiceTypes.DbFieldName = null;
            this.chkGroupByServiceTypes.Location = new System.Drawing.Point(524, 433);
            this.chkGroupByServiceTypes.Name = "chkGroupByServiceTypes";
            this.chkGroupByServiceTypes.Properties.Caption = "Group by service types";
            this.chkGroupByServiceTypes.Size = new System.Drawing.Size(150, 19);
            this.chkGroupByServiceTypes.TabIndex = 107;
            // 
            // TurnoverReportForm
            // 
            this.ClientSize = new System.Drawing.Size(694, 538);
            this.Controls.Add(this.gcServiceTypes);
            this.Controls.Add(this.chkGroupByServiceTypes);
            this.Controls.Add(this.chkGroupByOperators);
            this.Controls.Add(this.chkBookkepingDate);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.gcPayments);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.chkGroupByPayments);
            this.Controls.Add(this.chkGroupByShops);
            this.Controls.Add(this.gcOperators);
            this.MenuText = "Turnover Report";
            this.Name = "TurnoverReportForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.ReportName = "OrderAndDeliveryTurnoverReport";
            this.RibbonBigButton = true;
            this.Shown += new System.EventHandler(this.ParametersForm_Shown);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.chkGroupByShops, 0);
            this.Controls.SetChildIndex(this.chkGroupByPayments, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcPayments, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.chkBookkepingDate, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.chkGroupByOperators, 0);
            this.Controls.SetChildIndex(this.chkGroupByServiceTypes, 0);
            this.Controls.SetChildIndex(this.gcServiceTypes, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByShops.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByPayments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).EndInit();
            this.gcPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBookkepingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByOperators.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).EndInit();
            this.gcServiceTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByServiceTypes.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IScheduledReport Members

        /// <summary>
        /// The interface members are explicit and pass straight through to the inherited members of
        /// the same name, so a scheduler uses the form's own report name and saved parameters.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return this.ReportName; }
            set { this.ReportName = value; }
        }

        string IScheduledReport.ReportParameters
        {
            get { return this.ReportParameters; }
            set { this.ReportParameters = value; }
        }

        /// <summary>
        /// Printing, mailing and saving all delegate to the inherited methods, which in turn rely
        /// on PrepareReport for the data and layout.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            this.Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            this.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            this.SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Saving forwards both the target path and the export format unchanged.
        /// </summary>
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            this.Save(path, format);
        }

        #endregion
    }
}
