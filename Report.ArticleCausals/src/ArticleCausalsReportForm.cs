/*
 * Builds a three-part sales report of article causals from the filters on this form: a bookkeeping
 * date range, a minute-of-day window, a visibility criteria, checked shops, tills, operators and
 * pricelevels, an optional group letter with checked groups, an article sort order and which
 * subreports to show. On start, PrepareReport reads the controls, formats one SQL text per
 * subreport, binds each typed dataset to its subreport, loads all three together and fills the
 * header labels before ExecuteReport runs. Changing the visibility criteria refills four of the
 * filter lists, and a clear button tracks whether any filter is set. Scheduled runs reach the same
 * base-form methods through IScheduledReport.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Inherits SelectDataTables, ExecuteReport, SortDataTable, the translation and currency
    /// helpers and CheckedListBoxes from ReportParameterForm; the members here supply the three
    /// queries, the header values and the filter list behaviour.
    /// </summary>
    public class ArticleCausalsReportForm : ReportParameterForm, IScheduledReport
    {
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
        /// <summary>
        /// All three queries read its DbValue as an integer count of minutes; the designer's
        /// DefaultValue of 1439 equals 23 * 60 + 59, the last minute of a day counted from 0.
        /// </summary>
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
        /// <summary>
        /// Its value is a visibility_criteria id. The designer's fill SQL lists only criteria whose
        /// category is missing or has apply_reports 1, and keeps a
        /// !!FullAccessVisibilityTableFilter macro in its WHERE clause.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        /// <summary>
        /// The checked ids of this list and the three below become filters on t.pricelevel_id,
        /// t.shop_id, t.till_id and t.operator_id in all three queries, and their codes are printed
        /// in the report header.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPricelevels;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        /// <summary>
        /// These three checks only set subreport visibility and the Yes/No header labels;
        /// PrepareReport runs all three queries whatever their state.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit chkCausalsDetails;
        private QUAVORIX.Admin.Components.DbCheckEdit chkArticlesDetails;
        private QUAVORIX.Admin.Components.DbCheckEdit chkTransactionDetails;
        private DevExpress.XtraEditors.GroupControl grpTills;
        private DevExpress.XtraEditors.GroupControl grpPricelevels;
        private DevExpress.XtraEditors.GroupControl grpOperators;
        private DevExpress.XtraEditors.GroupControl grpShops;
        private DevExpress.XtraEditors.GroupControl grpGroups;
        /// <summary>
        /// Its checked ids filter the articles' group column for the chosen letter, and only while
        /// cbGroupLetter is past its first item.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckedListBox clbGroups;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
        /// <summary>
        /// Designer items carry values 0 to 4, with 0 meaning no group filter. The queries test
        /// SelectedIndex while GroupFieldName reads DbValue, so item order must keep matching item
        /// values.
        /// </summary>
        private QUAVORIX.Admin.Components.DbComboBox cbGroupLetter;
        private readonly System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl sortControl1;
        /// <summary>
        /// Radio pair sharing RadioGroupIndex 1. The articles query tests only this one, so any
        /// state other than checked sorts by description first.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleCode;
        private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleDescription;
        /// <summary>
        /// Starts disabled in the designer and is switched only by EnableClearButton.
        /// </summary>
        protected DevExpress.XtraEditors.SimpleButton btnClear;

        #region ScheduledReport

        /// <summary>
        /// The explicit interface members forward to the base form, so a scheduler can run, print,
        /// mail or save the report without going through this form's buttons.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get
            {
                return ReportName;
            }
            set
            {
                ReportName = value;
            }
        }

        string IScheduledReport.ReportParameters
        {
            get
            {
                return ReportParameters;
            }
            set
            {
                ReportParameters = value;
            }
        }

        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }

        #endregion

        //Form main lines

        //Constructor
        public ArticleCausalsReportForm()
        {
            // Creates the controls and wires Load, Shown, the start and clear buttons, the group
            // letter combo and the visibility combo; the lists' ItemCheck and SearchTextChanged
            // handlers are wired later, in Load.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Public members

        public override Type MasterReportType
        {
            // The base form creates and runs this report type.
            get { return typeof(MainReport); }
        }

        #region Events

        /// <summary>
        /// Load comes before Shown, which sets the visibility combo, so the list refill through
        /// CbVisibilityCriteria_EditValueChanged happens after this handler.
        /// </summary>
        private void ArticleCausalsForm_Load(object sender, System.EventArgs e)
        {
            // Replaces the designer's fixed date, so an unsaved form opens on today.
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;
            // Meant to run once per form: each call adds the handlers again with +=, so a second
            // call would make every event reevaluate the button twice.
            BindDbCheckedListEvent();

            // Shops, tills and visibility criteria are handed to the base form for currency
            // filtering.
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        /// <summary>
        /// When PrepareReport returns false, the report object it created is dropped and nothing is
        /// shown.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            if (PrepareReport(out XtraReport report, out DataSet data))
            {
                // Executes only when every query loaded; otherwise PrepareReport has already
                // returned false.
                ExecuteReport(report, data, true, null, true);
            }
        }

        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {

            // The table name given to each dataset in queries.Add is the one SortDataTable uses
            // later for details_data, so the two names must stay equal.
            ArticlesDataset artDS = new ArticlesDataset();
            CausalsDataset caDS = new CausalsDataset();
            DetailsDataset detDS = new DetailsDataset();


            MainReport mainReport = new MainReport();
            // Both out parameters are assigned before any return, as C# requires, so they are set
            // even when loading fails.
            report = mainReport;

            // No combined dataset is returned. Each subreport was already bound to its own
            // dataset, which SelectDataTables fills in place.
            data = null;
            // Collects dataset, table name and SQL triples, so the base form loads all three in a
            // single SelectDataTables call.
            QUAVORIX.Admin.Components.ReportQueries queries = new QUAVORIX.Admin.Components.ReportQueries();

            // articles
            // articles_data
            queries.Add(artDS, "articles_data", CreateArticlesQuery());
            mainReport.srArticles.ReportSource.DataSource = artDS;

            // causals
            // causals_data
            queries.Add(caDS, "causals_data", CreateCausalsQuery());
            mainReport.srCausals.ReportSource.DataSource = caDS;

            // details
            // details_data
            queries.Add(detDS, "details_data", CreateDetailsQuery());
            mainReport.srDetails.ReportSource.DataSource = detDS;



            // If any of the three queries fails, nothing is shown and ExecuteReport is never
            // reached.
            if (!SelectDataTables(queries))
                return false;

            // Runs after SelectDataTables because the table is empty before then. The details
            // query has no ORDER BY, so rows are ordered here by shop, till and date.
            SortDataTable(detDS, "details_data", new[] { "shop_code", "till_code", "trans_date" });


            // Header labels are filled only after a successful load, and they read the controls
            // again rather than values saved from the queries.
            SetReportLayoutVariables(mainReport);
            RegisterCurrencyLabel(mainReport.xrlCurrency, false);

            return true;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Copies filter values and subreport switches into the MainReport controls, running two
        /// single-record lookups: one for the chosen criteria and one for the operator's own.
        /// </summary>
        private void SetReportLayoutVariables(MainReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            // Globals.Operator supplies the logged-in operator's code and description as the two
            // format arguments.
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // cnames is reused for each of the four lists; each call turns that list's checked ids
            // into codes from the table named in its first argument.
            string cnames = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlShops.Text = cnames;

            cnames = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = cnames;

            cnames = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = cnames;

            cnames = GetCodesFromIDs("pricelevels", clbPricelevels.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlPricelevels.Text = cnames;
            

            // Dates use the "d" short date pattern and times the "t" short time pattern of the
            // current culture.
            report.xrlDateRange.Text = string.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
            report.xrlTimeFrame.Text = string.Format("{0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));

            // visibility_criteria parametri report
            var vcParams = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            // The criteria id comes from GetVisibilityCriteriaId, so the operator's own criteria
            // is printed while the combo is DBNull. The record's code and description fields are
            // read directly, so the id must match an existing row.
            report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", vcParams["code"].ToString(), vcParams["description"].ToString());

            // visibility_criteria utente

            var vcUser = Globals.SelectRecord("select * from visibility_criteria where id = " + SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]).ToString());
            // This label always shows the operator's own criteria, so a report run under another
            // criteria prints both scopes.
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", vcUser["code"].ToString(), vcUser["description"].ToString());

            //SubReports visibilities
            report.srArticles.Visible = chkArticlesDetails.Checked;
            report.srCausals.Visible = chkCausalsDetails.Checked;
            // The divider only separates two visible subreports, so it is hidden unless both are
            // shown.
            report.xrlSubReportDivider.Visible = chkArticlesDetails.Checked && chkCausalsDetails.Checked;
            report.srDetails.Visible = chkTransactionDetails.Checked;

            // No format arguments are passed, so only the plain "Yes"/"No" text is translated.
            report.xrlCausalsDetails.Text = this.TranslateReport(chkCausalsDetails.Checked ? "Yes" : "No", Array.Empty<object>());
            report.xrlTransactionsDetails.Text = this.TranslateReport(chkTransactionDetails.Checked ? "Yes" : "No", Array.Empty<object>());
            report.xrlArticlesDetails.Text = this.TranslateReport(chkArticlesDetails.Checked ? "Yes" : "No", Array.Empty<object>());
        }


        /// <summary>
        /// Rows with causal_type 1 are labelled as offers and every other type as discards. The
        /// translated labels are quoted into the SQL and repeated in GROUP BY, so the same
        /// placeholders must stay in both places. The SQL is built with string.Format, so any
        /// literal brace added to it must be doubled.
        /// </summary>
        private string CreateArticlesQuery()
        {
            string offer = TranslateReport("Offer");
            string discard = TranslateReport("Discard");

            // The group filter applies only when a real letter is chosen and at least one group is
            // checked. A letter with nothing checked, or nothing chosen in the letter combo,
            // leaves groups unfiltered.
            bool hasGroups = cbGroupLetter.SelectedIndex > 0 && clbGroups.CheckedItems.Count > 0;

            // Both editors must hold a value: Convert.ToInt32 throws on DBNull, while a null value
            // gives 0.
            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            // Every query keeps only rows whose transaction and article line have no
            // delete_operator_id, from transactions whose causal is missing or has in_statistics
            // null or 1. It then applies the date range, the minute window, the !!ShopsFilter
            // macro and placeholders 7 to 12 as further conditions. Placeholder 13 is the article
            // sort order, chosen by rbSortByArticleCode.
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // Time editors hold minutes of the day, compared against DATE_MINUTES(trans_date).
            // When the end is later than the start the bounds are joined with AND. Otherwise they
            // are joined with OR, so the window wraps past midnight: from 1320 to 120 keeps
            // minutes 1320 and later plus 120 and earlier. Equal bounds with OR let every minute
            // through.
            string query = string.Format(@"
        SELECT 
            ac.causal_type causal_type_code, 
            CASE WHEN ac.causal_type = 1 THEN {0} ELSE {1} END causal_type_description, 
            a.code article_code,
            a.description article_description,
            SUM(ta.qty_weight) quantity,
            SUM(€[ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) as value,
            ac.code as causal_code, 
            ac.description as causal_description
        FROM trans_articles ta
            INNER JOIN article_causals ac ON ac.id = ta.causal_id
            INNER JOIN transactions t ON t.id = ta.transaction_id
            LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id
            INNER JOIN articles a ON a.id=ta.article_id
            INNER JOIN shops ON shops.id=t.shop_id
            INNER JOIN measure_units mu ON a.measure_unit_id = mu.id
        WHERE t.delete_operator_id IS NULL 
            AND ta.delete_operator_id IS NULL
            AND COALESCE(tcau.in_statistics,1) = 1 
            AND t.bookkeeping_date BETWEEN {2} AND {3}
            AND (DATE_MINUTES(t.trans_date) >={4} {6} DATE_MINUTES(t.trans_date) <={5}) 
            !!ShopsFilter 
            {7}
            {8}
            {9}
            {10}
            {11}
            {12}
        GROUP BY ac.causal_type, 
                CASE WHEN ac.causal_type = 1 THEN {0} ELSE {1} END,
                a.code, 
                a.description,
		            ac.code,
		            ac.description
        ORDER BY  ac.causal_type, {13}
        ",
        //0                   1                   2                                       3
        SqlHelper.Quote(offer), SqlHelper.Quote(discard), SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue),
            // 4            5           6                       7
        timeFrom, timeTo, timeTo > timeFrom ? "AND" : "OR", VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()),
        // 8                                                                9                                                       
        SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()),
        // 10                                                                   11                                                       12                                                      13
        SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs()), (hasGroups ? SqlHelper.GetIdListSqlFilter(GroupFieldName(), clbGroups.GetSelectedItemsIDs()) + " " : ""), rbSortByArticleCode.Checked ? "a.code, a.description" : "a.description, a.code");

            // Applied to the fully formatted text with the transactions alias "t", which all three
            // queries share.
            query = ApplyChangeRatio(query, "t");

            // The text is returned complete, with every filter value already written into it.
            return query;
        }

        /// <summary>
        /// Uses the same filters and labels as CreateArticlesQuery but groups by causal only and
        /// orders by causal code, so the sort radio buttons have no effect on this subreport.
        /// </summary>
        private string CreateCausalsQuery()
        {
            string offer = TranslateReport("Offer");
            string discard = TranslateReport("Discard");

            // This test is repeated in all three query builders; the copies must stay alike, or
            // the subreports would filter groups differently.
            bool hasGroups = cbGroupLetter.SelectedIndex > 0 && clbGroups.CheckedItems.Count > 0;

            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // Unlike the articles query, quantity here counts 1 per row unless measure_unit_type
            // is 1. Totals by causal can therefore differ from the summed article quantities for
            // the same rows.
            string query = string.Format(@"
        SELECT 
            ac.causal_type causal_type_code, 
            CASE WHEN ac.causal_type = 1 THEN {0} ELSE {1} END causal_type_description, 
            ac.code causal_code, 
            ac.description causal_description, 
            SUM(CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE 1 END) quantity,
            SUM(€[ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) as value 
        FROM trans_articles ta
            INNER JOIN article_causals ac ON ac.id = ta.causal_id
            INNER JOIN transactions t ON t.id = ta.transaction_id
            LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id
            INNER JOIN articles a ON a.id=ta.article_id
            INNER JOIN shops ON shops.id=t.shop_id
            INNER JOIN measure_units mu ON a.measure_unit_id = mu.id
        WHERE t.delete_operator_id IS NULL 
            AND ta.delete_operator_id IS NULL
            AND COALESCE(tcau.in_statistics,1) = 1 
            AND t.bookkeeping_date BETWEEN {2} AND {3}
            AND (DATE_MINUTES(t.trans_date) >={4} {6} DATE_MINUTES(t.trans_date) <={5}) 
            !!ShopsFilter 
            {7}
            {8}
            {9}
            {10}
            {11}
            {12}
        GROUP BY ac.causal_type, 
                CASE WHEN ac.causal_type = 1 THEN {0} ELSE {1} END,
                ac.code, 
                ac.description
        ORDER BY  ac.causal_type, ac.code
        ",
        //0                   1                   2                                       3
        SqlHelper.Quote(offer), SqlHelper.Quote(discard), SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue),
            // 4            5           6                       7
        timeFrom, timeTo, timeTo > timeFrom ? "AND" : "OR", VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()),
        // 8                                                                9                                                       
        SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()),
        // 10                                                                   11                                                       
        SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs()), (hasGroups ? SqlHelper.GetIdListSqlFilter(GroupFieldName(), clbGroups.GetSelectedItemsIDs()) + " " : ""));

            query = ApplyChangeRatio(query, "t");

            return query;
        }

        /// <summary>
        /// Reads the item value through DbValue while callers test SelectedIndex, so the two agree
        /// only while the designer items stay in value order 0 to 4.
        /// </summary>
        private string GroupFieldName()
        {
            // Item values 1..4 map to letters a..d: 1 gives "a.group_a_id" and 3 gives
            // "a.group_c_id". Value 0 would give a character before 'a', so callers only use this
            // when hasGroups is true.
            short selectedIndex = Convert.ToInt16(cbGroupLetter.DbValue);
            char groupletter = (char)('a' + selectedIndex - 1);
            return string.Format("a.group_{0}_id", groupletter);
        }

        /// <summary>
        /// Returns one row per till, transaction number, date, operator and causal description,
        /// with offer and discard quantities and amounts split by causal_type 1 versus every other
        /// type. Grouping uses ac.description, so two causals that share a description merge into
        /// one row.
        /// </summary>
        private string CreateDetailsQuery()
        {
            // The pricelevel and group filters apply here too, although the selected columns
            // include neither.
            bool hasGroups = cbGroupLetter.SelectedIndex > 0 && clbGroups.CheckedItems.Count > 0;

            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);


            // Placeholders are numbered from 0 here because this query has no translated labels.
            // There is no ORDER BY; PrepareReport sorts the rows after loading.
            string query = string.Format(@"
        SELECT 
            t.till_id till_id, 
            shops.code shop_code, 
            tl.code till_code, 
            tl.description till_description, 
            t.trans_num trans_num, 
            t.trans_Date trans_date, 
            op.code operator_code, 
            op.description operator_description, 
            ac.description causal_description,
            SUM(CASE WHEN ac.causal_type = 1 THEN (CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE 1 END) ELSE 0 END) offer_quantity, 
            SUM(€[CASE WHEN ac.causal_type = 1 THEN ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) ELSE 0 END]) offer_amount, 
            SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE (CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE 1 END) END) discard_quantity, 
            SUM(€[CASE WHEN ac.causal_type = 1 THEN 0 ELSE ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) END]) discard_amount 
        FROM  trans_articles ta
            INNER JOIN article_causals ac ON ac.id = ta.causal_id
            INNER JOIN transactions t ON t.id  = ta.transaction_id
            LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id
            INNER JOIN shops ON shops.id=t.shop_id
            INNER JOIN operators op ON op.id=t.operator_id
            INNER JOIN tills tl ON tl.id=t.till_id
            INNER JOIN articles a ON a.id = ta.article_id
            INNER JOIN measure_units mu ON a.measure_unit_id = mu.id         
        WHERE t.delete_operator_id IS NULL
            AND ta.delete_operator_id IS NULL 
            AND COALESCE(tcau.in_statistics,1) = 1 
            AND t.bookkeeping_date BETWEEN {0} AND {1}
            AND (DATE_MINUTES(t.trans_date) >={2} {4} DATE_MINUTES(t.trans_date) <={3}) 
            !!ShopsFilter 
            {5}
            {6}
            {7}
            {8}
            {9}
            {10}
        GROUP BY 
            t.till_id, 
            shops.code,
            ac.description,
            tl.code, 
            tl.description, 
            t.trans_num, 
            t.trans_Date, 
            op.code, 
            op.description
        ",
        //0                                             1                                       2           3            4
        SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue), timeFrom, timeTo, timeTo > timeFrom ? "AND" : "OR",
        // 5                                                        6                                                        7
        VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()), SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()),
        // 8                                                                    9                                                        10
        SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()), SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs()), (hasGroups ? SqlHelper.GetIdListSqlFilter(GroupFieldName(), clbGroups.GetSelectedItemsIDs()) + " " : ""));

            query = ApplyChangeRatio(query, "t");

            return query;
        }


        #endregion

        /// <summary>
        /// Assigning the combo raises CbVisibilityCriteria_EditValueChanged when the value changes,
        /// which refills the operator, shop, till and pricelevel lists.
        /// </summary>
        private void ArticleCausalsReportForm_Shown(object sender, EventArgs e)
        {
            // Init in dopo lo Show: non cambiare mai! E lo so perche' ci ho messo mezza giornata n.45
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        private int GetVisibilityCriteriaId()
        {
            // The operator's own criteria is the fallback while the combo is still DBNull, for
            // example before Shown has set it.
            int visCriteria = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visCriteria = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return visCriteria;
        }

        /// <summary>
        /// Runs on every value change, including the one Shown makes. At that point
        /// GetVisibilityCriteriaId returns the combo's id, or the operator's own id if the combo is
        /// DBNull.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            // Macros are switched to the chosen criteria only while the four lists refill, then
            // put back to the operator's own criteria. The refills must stay between the two
            // calls, or the lists show the wrong scope or later queries inherit the chosen one.
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
            // The shops and tills fill SQL contain !!ShopsFilter and the operators fill SQL
            // contains !!VisibilityChildFilter, so these refills pick up the macros just set.
            // clbGroups is not refilled, so its contents do not follow the criteria.
            clbOperators.FillListBox();
            clbShops.FillListBox();
            clbTills.FillListBox();
            clbPricelevels.FillListBox();

            // Restores from the operator's field directly. The same field is also the fallback
            // inside GetVisibilityCriteriaId.
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
        }

        private void BindDbCheckedListEvent()
        {
            // Both search and check changes can move the form in or out of the "nothing to clear"
            // state.
            foreach (DbCheckedListBox clb in CheckedListBoxes)
            {
                clb.SearchTextChanged += SearchTextChanged;
                clb.ItemCheck += ItemCheck;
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

        /// <summary>
        /// Clear is called on every list the base form exposes as CheckedListBoxes. Any ItemCheck
        /// or SearchTextChanged events it raises reevaluate the button while the loop runs.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (DbCheckedListBox clb in CheckedListBoxes)
            {
                clb.Clear();
            }
            // Reset last, so its SelectedIndexChanged handler, when the index actually changes,
            // reevaluates the button after the lists are already cleared.
            cbGroupLetter.SelectedIndex = 0;
        }

        /// <summary>
        /// The button is enabled if a group letter is chosen, or if any list has search text or
        /// checked items. It is disabled only when all of these are cleared.
        /// </summary>
        private void EnableClearButton()
        {
            // A chosen group letter alone keeps the button enabled, so the lists are not examined.
            bool enable = cbGroupLetter.SelectedIndex > 0;
            if (enable)
            {
                btnClear.Enabled = enable;
                return;
            }

            foreach (DbCheckedListBox clb in CheckedListBoxes)
            {
                // A list counts as set when its search text is not empty or it has checked ids,
                // and the loop stops at the first such list. With no lists at all, enable keeps
                // the false value from above.
                enable = !string.IsNullOrEmpty(clb.SearchText) || clb.GetSelectedItemsIDs().Count > 0;
                if (enable)
                    break;
            }

            btnClear.Enabled = enable;
        }

        /// <summary>
        /// Covers both a user change and the reset to index 0 in btnClear_Click.
        /// </summary>
        private void cbGroupLetter_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        #region Designer

        /// <summary>
        /// Besides creating this form's controls, it positions and shows controls inherited from
        /// the base form: start, close, title, page orientation, custom reports, language and
        /// currency. The list fill SQL texts keep their macros unresolved, so each list's contents
        /// depend on the macros in force when FillListBox runs. Each SetChildIndex call moves one
        /// control to the front, so the last control called ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            clbPricelevels = new QUAVORIX.Admin.Components.DbCheckedListBox();
            clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            chkCausalsDetails = new QUAVORIX.Admin.Components.DbCheckEdit();
            chkArticlesDetails = new QUAVORIX.Admin.Components.DbCheckEdit();
            chkTransactionDetails = new QUAVORIX.Admin.Components.DbCheckEdit();
            grpTills = new DevExpress.XtraEditors.GroupControl();
            grpPricelevels = new DevExpress.XtraEditors.GroupControl();
            grpOperators = new DevExpress.XtraEditors.GroupControl();
            grpShops = new DevExpress.XtraEditors.GroupControl();
            grpGroups = new DevExpress.XtraEditors.GroupControl();
            label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            cbGroupLetter = new QUAVORIX.Admin.Components.DbComboBox();
            clbGroups = new QUAVORIX.Admin.Components.DbCheckedListBox();
            sortControl1 = new DevExpress.XtraEditors.GroupControl();
            rbSortByArticleCode = new QUAVORIX.Admin.Components.DbCheckEdit();
            rbSortByArticleDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
            btnClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(gcPageOrientation)).BeginInit();
            gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(clbPricelevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkCausalsDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkArticlesDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkTransactionDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpTills)).BeginInit();
            grpTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpPricelevels)).BeginInit();
            grpPricelevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpOperators)).BeginInit();
            grpOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpShops)).BeginInit();
            grpShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpGroups)).BeginInit();
            grpGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbGroupLetter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(clbGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sortControl1)).BeginInit();
            sortControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rbSortByArticleCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbSortByArticleDescription.Properties)).BeginInit();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(540, 533);
            btnClose.Size = new System.Drawing.Size(122, 38);
            // 
            // btnStart
            // 
            btnStart.Location = new System.Drawing.Point(5, 533);
            btnStart.Size = new System.Drawing.Size(96, 38);
            btnStart.Click += new System.EventHandler(btnStart_Click);
            // 
            // lblTitle
            // 
            lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            lblTitle.Appearance.Options.UseFont = true;
            lblTitle.Appearance.Options.UseForeColor = true;
            lblTitle.Appearance.Options.UseTextOptions = true;
            lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblTitle.Size = new System.Drawing.Size(674, 41);
            lblTitle.Text = "Article Causals";
            // 
            // gcPageOrientation
            // 
            gcPageOrientation.Location = new System.Drawing.Point(209, 526);
            gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            rdGroupPortrait.EditValue = true;
            rdGroupPortrait.TabStop = true;
            // 
            // rdGroupLandscape
            // 
            rdGroupLandscape.EditValue = false;
            rdGroupLandscape.TabStop = false;
            // 
            // lCustomReports
            // 
            lCustomReports.Appearance.Options.UseTextOptions = true;
            lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lCustomReports.Location = new System.Drawing.Point(327, 148);
            lCustomReports.Size = new System.Drawing.Size(97, 20);
            lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            cbCustomReports.Location = new System.Drawing.Point(430, 148);
            cbCustomReports.Size = new System.Drawing.Size(232, 20);
            cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            cbReportLanguage.Location = new System.Drawing.Point(444, 466);
            cbReportLanguage.Size = new System.Drawing.Size(218, 20);
            cbReportLanguage.Visible = true;
            // 
            // lblReportLanguage
            // 
            lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblReportLanguage.Appearance.Options.UseBackColor = true;
            lblReportLanguage.Appearance.Options.UseTextOptions = true;
            lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblReportLanguage.Location = new System.Drawing.Point(344, 470);
            lblReportLanguage.Visible = true;
            // 
            // cbCurrency
            // 
            cbCurrency.Location = new System.Drawing.Point(444, 496);
            cbCurrency.Size = new System.Drawing.Size(218, 20);
            cbCurrency.Visible = true;
            // 
            // lblCurrency
            // 
            lblCurrency.Appearance.Options.UseTextOptions = true;
            lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblCurrency.Location = new System.Drawing.Point(344, 500);
            lblCurrency.Visible = true;
            // 
            // lblTimeTo
            // 
            lblTimeTo.Appearance.Options.UseTextOptions = true;
            lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTimeTo.Location = new System.Drawing.Point(242, 81);
            lblTimeTo.Name = "lblTimeTo";
            lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTimeTo.Size = new System.Drawing.Size(72, 26);
            lblTimeTo.TabIndex = 9;
            lblTimeTo.Text = "Time to";
            lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            lblTimeFrom.Appearance.Options.UseTextOptions = true;
            lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTimeFrom.Location = new System.Drawing.Point(242, 45);
            lblTimeFrom.Name = "lblTimeFrom";
            lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblTimeFrom.Size = new System.Drawing.Size(72, 26);
            lblTimeFrom.TabIndex = 7;
            lblTimeFrom.Text = "Time from";
            lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTimeTo
            // 
            edTimeTo.DbController = null;
            edTimeTo.DbFieldName = null;
            edTimeTo.DbValue = 0;
            edTimeTo.DefaultValue = 1439;
            edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edTimeTo.Location = new System.Drawing.Point(320, 84);
            edTimeTo.Name = "edTimeTo";
            edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edTimeTo.Properties.Mask.EditMask = "HH:mm";
            edTimeTo.Size = new System.Drawing.Size(64, 20);
            edTimeTo.TabIndex = 10;
            // 
            // edTimeFrom
            // 
            edTimeFrom.DbController = null;
            edTimeFrom.DbFieldName = null;
            edTimeFrom.DbValue = 0;
            edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edTimeFrom.Location = new System.Drawing.Point(320, 48);
            edTimeFrom.Name = "edTimeFrom";
            edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            edTimeFrom.Size = new System.Drawing.Size(64, 20);
            edTimeFrom.TabIndex = 8;
            // 
            // cbVisibilityCriteria
            // 
            cbVisibilityCriteria.AlphanumericSort = true;
            cbVisibilityCriteria.ComboFillSql = new string[] {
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
            cbVisibilityCriteria.DbController = null;
            cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            cbVisibilityCriteria.EditWidth = 80;
            cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
            cbVisibilityCriteria.Location = new System.Drawing.Point(104, 122);
            cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            cbVisibilityCriteria.Size = new System.Drawing.Size(217, 20);
            cbVisibilityCriteria.TabIndex = 19;
            cbVisibilityCriteria.ToOpenFormName = null;
            cbVisibilityCriteria.EditValueChanged += new System.EventHandler(CbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVisibilityCriteria.Location = new System.Drawing.Point(8, 119);
            lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVisibilityCriteria.Size = new System.Drawing.Size(88, 26);
            lblVisibilityCriteria.TabIndex = 18;
            lblVisibilityCriteria.Text = "Visibility criteria";
            lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clbPricelevels
            // 
            clbPricelevels.CheckOnClick = true;
            clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
            clbPricelevels.ListFillSql = new string[] {
        "SELECT pl.id,",
        "CAST(pl.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl ",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE 1=1",
        "ORDER BY pl.code"};
            clbPricelevels.Location = new System.Drawing.Point(2, 20);
            clbPricelevels.Name = "clbPricelevels";
            clbPricelevels.NullDescription = null;
            clbPricelevels.SearchMinNumChars = 0;
            clbPricelevels.SearchText = "";
            clbPricelevels.SelectedIndex = -1;
            clbPricelevels.ShowSearchEdit = true;
            clbPricelevels.Size = new System.Drawing.Size(214, 120);
            clbPricelevels.TabIndex = 0;
            // 
            // clbShops
            // 
            clbShops.AlphanumericSort = true;
            clbShops.CheckOnClick = true;
            clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter"};
            clbShops.Location = new System.Drawing.Point(2, 20);
            clbShops.Name = "clbShops";
            clbShops.NullDescription = null;
            clbShops.SearchMinNumChars = 0;
            clbShops.SearchText = "";
            clbShops.SelectedIndex = -1;
            clbShops.ShowSearchEdit = true;
            clbShops.Size = new System.Drawing.Size(210, 116);
            clbShops.TabIndex = 0;
            // 
            // clbTills
            // 
            clbTills.AlphanumericSort = true;
            clbTills.CheckOnClick = true;
            clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            clbTills.Location = new System.Drawing.Point(2, 20);
            clbTills.Name = "clbTills";
            clbTills.NullDescription = null;
            clbTills.SearchMinNumChars = 0;
            clbTills.SearchText = "";
            clbTills.SelectedIndex = -1;
            clbTills.ShowSearchEdit = true;
            clbTills.Size = new System.Drawing.Size(210, 120);
            clbTills.TabIndex = 0;
            // 
            // clbOperators
            // 
            clbOperators.CheckOnClick = true;
            clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            clbOperators.Location = new System.Drawing.Point(2, 20);
            clbOperators.Name = "clbOperators";
            clbOperators.NullDescription = null;
            clbOperators.SearchMinNumChars = 0;
            clbOperators.SearchText = "";
            clbOperators.SelectedIndex = -1;
            clbOperators.ShowSearchEdit = true;
            clbOperators.Size = new System.Drawing.Size(210, 264);
            clbOperators.TabIndex = 0;
            // 
            // lblParametersSet
            // 
            lblParametersSet.Appearance.Options.UseTextOptions = true;
            lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblParametersSet.Location = new System.Drawing.Point(327, 119);
            lblParametersSet.Name = "lblParametersSet";
            lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblParametersSet.Size = new System.Drawing.Size(100, 26);
            lblParametersSet.TabIndex = 14;
            lblParametersSet.Text = "Parameters set";
            lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateTo
            // 
            lblDateTo.Appearance.Options.UseTextOptions = true;
            lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDateTo.Location = new System.Drawing.Point(8, 81);
            lblDateTo.Name = "lblDateTo";
            lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDateTo.Size = new System.Drawing.Size(88, 26);
            lblDateTo.TabIndex = 5;
            lblDateTo.Text = "Date to";
            lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            lblDateFrom.Appearance.Options.UseTextOptions = true;
            lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDateFrom.Location = new System.Drawing.Point(8, 45);
            lblDateFrom.Name = "lblDateFrom";
            lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDateFrom.Size = new System.Drawing.Size(88, 26);
            lblDateFrom.TabIndex = 3;
            lblDateFrom.Text = "Date from";
            lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            dbReportParameterSaver.Location = new System.Drawing.Point(430, 122);
            dbReportParameterSaver.Name = "dbReportParameterSaver";
            dbReportParameterSaver.SelectedIndex = -1;
            dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            dbReportParameterSaver.TabIndex = 15;
            // 
            // edDateTo
            // 
            edDateTo.DbController = null;
            edDateTo.DbFieldName = null;
            edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edDateTo.Location = new System.Drawing.Point(104, 84);
            edDateTo.Name = "edDateTo";
            edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edDateTo.Properties.Mask.BeepOnError = true;
            edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            edDateTo.Size = new System.Drawing.Size(96, 20);
            edDateTo.TabIndex = 6;
            // 
            // edDateFrom
            // 
            edDateFrom.DbController = null;
            edDateFrom.DbFieldName = null;
            edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            edDateFrom.Location = new System.Drawing.Point(104, 48);
            edDateFrom.Name = "edDateFrom";
            edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edDateFrom.Properties.Mask.BeepOnError = true;
            edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            edDateFrom.Size = new System.Drawing.Size(96, 20);
            edDateFrom.TabIndex = 4;
            // 
            // chkCausalsDetails
            // 
            chkCausalsDetails.DbController = null;
            chkCausalsDetails.DbFieldName = null;
            chkCausalsDetails.DefaultValue = true;
            chkCausalsDetails.EditValue = true;
            chkCausalsDetails.Location = new System.Drawing.Point(434, 66);
            chkCausalsDetails.Name = "chkCausalsDetails";
            chkCausalsDetails.Properties.Caption = "Causals details";
            chkCausalsDetails.Size = new System.Drawing.Size(228, 19);
            chkCausalsDetails.TabIndex = 12;
            // 
            // chkArticlesDetails
            // 
            chkArticlesDetails.DbController = null;
            chkArticlesDetails.DbFieldName = null;
            chkArticlesDetails.DefaultValue = true;
            chkArticlesDetails.EditValue = true;
            chkArticlesDetails.Location = new System.Drawing.Point(434, 44);
            chkArticlesDetails.Name = "chkArticlesDetails";
            chkArticlesDetails.Properties.Caption = "Articles details";
            chkArticlesDetails.Size = new System.Drawing.Size(228, 19);
            chkArticlesDetails.TabIndex = 11;
            // 
            // chkTransactionDetails
            // 
            chkTransactionDetails.DbController = null;
            chkTransactionDetails.DbFieldName = null;
            chkTransactionDetails.DefaultValue = true;
            chkTransactionDetails.EditValue = true;
            chkTransactionDetails.Location = new System.Drawing.Point(434, 88);
            chkTransactionDetails.Name = "chkTransactionDetails";
            chkTransactionDetails.Properties.Caption = "Transactions details";
            chkTransactionDetails.Size = new System.Drawing.Size(228, 19);
            chkTransactionDetails.TabIndex = 13;
            // 
            // grpTills
            // 
            grpTills.Controls.Add(clbTills);
            grpTills.Location = new System.Drawing.Point(225, 318);
            grpTills.Name = "grpTills";
            grpTills.Size = new System.Drawing.Size(214, 142);
            grpTills.TabIndex = 22;
            grpTills.Text = "Tills";
            // 
            // grpPricelevels
            // 
            grpPricelevels.Controls.Add(clbPricelevels);
            grpPricelevels.Location = new System.Drawing.Point(444, 318);
            grpPricelevels.Name = "grpPricelevels";
            grpPricelevels.Size = new System.Drawing.Size(218, 142);
            grpPricelevels.TabIndex = 24;
            grpPricelevels.Text = "Pricelevels";
            // 
            // grpOperators
            // 
            grpOperators.Controls.Add(clbOperators);
            grpOperators.Location = new System.Drawing.Point(5, 174);
            grpOperators.Name = "grpOperators";
            grpOperators.Size = new System.Drawing.Size(214, 286);
            grpOperators.TabIndex = 20;
            grpOperators.Text = "Operators";
            // 
            // grpShops
            // 
            grpShops.Controls.Add(clbShops);
            grpShops.Location = new System.Drawing.Point(225, 174);
            grpShops.Name = "grpShops";
            grpShops.Size = new System.Drawing.Size(214, 138);
            grpShops.TabIndex = 21;
            grpShops.Text = "Shops";
            // 
            // grpGroups
            // 
            grpGroups.Controls.Add(label1);
            grpGroups.Controls.Add(cbGroupLetter);
            grpGroups.Controls.Add(clbGroups);
            grpGroups.Location = new System.Drawing.Point(444, 174);
            grpGroups.Name = "grpGroups";
            grpGroups.Size = new System.Drawing.Size(218, 138);
            grpGroups.TabIndex = 23;
            grpGroups.Text = "Groups";
            // 
            // label1
            // 
            label1.Appearance.Options.UseTextOptions = true;
            label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            label1.Location = new System.Drawing.Point(5, 25);
            label1.Name = "label1";
            label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            label1.Size = new System.Drawing.Size(115, 18);
            label1.TabIndex = 0;
            label1.Text = "Group letter";
            label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbGroupLetter
            // 
            cbGroupLetter.ComboFillSql = null;
            cbGroupLetter.DbController = null;
            cbGroupLetter.DbFieldName = null;
            cbGroupLetter.Location = new System.Drawing.Point(121, 25);
            cbGroupLetter.Name = "cbGroupLetter";
            cbGroupLetter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbGroupLetter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("<Disabled>", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("A", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("B", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("C", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("D", 4, -1)});
            cbGroupLetter.Properties.PopupSizeable = true;
            cbGroupLetter.Size = new System.Drawing.Size(92, 20);
            cbGroupLetter.TabIndex = 1;
            cbGroupLetter.SelectedIndexChanged += new System.EventHandler(cbGroupLetter_SelectedIndexChanged);
            // 
            // clbGroups
            // 
            clbGroups.AlphanumericSort = true;
            clbGroups.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            clbGroups.CheckOnClick = true;
            clbGroups.ListFillSql = new string[] {
        "SELECT g.id,CAST(g.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            clbGroups.Location = new System.Drawing.Point(2, 48);
            clbGroups.Name = "clbGroups";
            clbGroups.NullDescription = null;
            clbGroups.SearchMinNumChars = 0;
            clbGroups.SearchText = "";
            clbGroups.SelectedIndex = -1;
            clbGroups.ShowSearchEdit = true;
            clbGroups.Size = new System.Drawing.Size(214, 88);
            clbGroups.TabIndex = 2;
            // 
            // sortControl1
            // 
            sortControl1.Controls.Add(rbSortByArticleCode);
            sortControl1.Controls.Add(rbSortByArticleDescription);
            sortControl1.Location = new System.Drawing.Point(5, 466);
            sortControl1.Name = "sortControl1";
            sortControl1.Size = new System.Drawing.Size(316, 52);
            sortControl1.TabIndex = 52;
            sortControl1.Text = "Sort by";
            // 
            // rbSortByArticleCode
            // 
            rbSortByArticleCode.DbController = null;
            rbSortByArticleCode.DbFieldName = null;
            rbSortByArticleCode.DefaultValue = true;
            rbSortByArticleCode.EditValue = true;
            rbSortByArticleCode.Location = new System.Drawing.Point(15, 28);
            rbSortByArticleCode.Name = "rbSortByArticleCode";
            rbSortByArticleCode.Properties.Caption = "Article code";
            rbSortByArticleCode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbSortByArticleCode.Properties.RadioGroupIndex = 1;
            rbSortByArticleCode.Size = new System.Drawing.Size(106, 19);
            rbSortByArticleCode.TabIndex = 0;
            // 
            // rbSortByArticleDescription
            // 
            rbSortByArticleDescription.DbController = null;
            rbSortByArticleDescription.DbFieldName = null;
            rbSortByArticleDescription.Location = new System.Drawing.Point(127, 28);
            rbSortByArticleDescription.Name = "rbSortByArticleDescription";
            rbSortByArticleDescription.Properties.Caption = "Article description";
            rbSortByArticleDescription.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbSortByArticleDescription.Properties.RadioGroupIndex = 1;
            rbSortByArticleDescription.Size = new System.Drawing.Size(116, 19);
            rbSortByArticleDescription.TabIndex = 1;
            rbSortByArticleDescription.TabStop = false;
            // 
            // btnClear
            // 
            btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnClear.Enabled = false;
            btnClear.Location = new System.Drawing.Point(107, 533);
            btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(96, 38);
            btnClear.TabIndex = 53;
            btnClear.Text = "Clear all";
            btnClear.Click += new System.EventHandler(btnClear_Click);
            // 
            // ArticleCausalsReportForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            ClientSize = new System.Drawing.Size(674, 579);
            Controls.Add(btnClear);
            Controls.Add(sortControl1);
            Controls.Add(grpGroups);
            Controls.Add(grpShops);
            Controls.Add(grpOperators);
            Controls.Add(grpPricelevels);
            Controls.Add(grpTills);
            Controls.Add(chkTransactionDetails);
            Controls.Add(chkCausalsDetails);
            Controls.Add(chkArticlesDetails);
            Controls.Add(lblTimeTo);
            Controls.Add(lblTimeFrom);
            Controls.Add(edTimeTo);
            Controls.Add(edTimeFrom);
            Controls.Add(cbVisibilityCriteria);
            Controls.Add(lblVisibilityCriteria);
            Controls.Add(lblParametersSet);
            Controls.Add(lblDateTo);
            Controls.Add(lblDateFrom);
            Controls.Add(dbReportParameterSaver);
            Controls.Add(edDateTo);
            Controls.Add(edDateFrom);
            IsMultiLanguageEnabled = true;
            MenuText = "Article Causals";
            Name = "ArticleCausalsReportForm";
            ReportName = "Article Causals";
            RibbonButtonGroupName = "Other Reports";
            RibbonPageGroupName = "Sales";
            Text = "Article Causals";
            Load += new System.EventHandler(ArticleCausalsForm_Load);
            Shown += new System.EventHandler(ArticleCausalsReportForm_Shown);
            Controls.SetChildIndex(cbCustomReports, 0);
            Controls.SetChildIndex(lCustomReports, 0);
            Controls.SetChildIndex(gcPageOrientation, 0);
            Controls.SetChildIndex(cbCurrency, 0);
            Controls.SetChildIndex(lblCurrency, 0);
            Controls.SetChildIndex(lblReportLanguage, 0);
            Controls.SetChildIndex(cbReportLanguage, 0);
            Controls.SetChildIndex(btnStart, 0);
            Controls.SetChildIndex(btnClose, 0);
            Controls.SetChildIndex(lblTitle, 0);
            Controls.SetChildIndex(edDateFrom, 0);
            Controls.SetChildIndex(edDateTo, 0);
            Controls.SetChildIndex(dbReportParameterSaver, 0);
            Controls.SetChildIndex(lblDateFrom, 0);
            Controls.SetChildIndex(lblDateTo, 0);
            Controls.SetChildIndex(lblParametersSet, 0);
            Controls.SetChildIndex(lblVisibilityCriteria, 0);
            Controls.SetChildIndex(cbVisibilityCriteria, 0);
            Controls.SetChildIndex(edTimeFrom, 0);
            Controls.SetChildIndex(edTimeTo, 0);
            Controls.SetChildIndex(lblTimeFrom, 0);
            Controls.SetChildIndex(lblTimeTo, 0);
            Controls.SetChildIndex(chkArticlesDetails, 0);
            Controls.SetChildIndex(chkCausalsDetails, 0);
            Controls.SetChildIndex(chkTransactionDetails, 0);
            Controls.SetChildIndex(grpTills, 0);
            Controls.SetChildIndex(grpPricelevels, 0);
            Controls.SetChildIndex(grpOperators, 0);
            Controls.SetChildIndex(grpShops, 0);
            Controls.SetChildIndex(grpGroups, 0);
            Controls.SetChildIndex(sortControl1, 0);
            Controls.SetChildIndex(btnClear, 0);
            ((System.ComponentModel.ISupportInitialize)(gcPageOrientation)).EndInit();
            gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(clbPricelevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkCausalsDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkArticlesDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkTransactionDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grpTills)).EndInit();
            grpTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grpPricelevels)).EndInit();
            grpPricelevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grpOperators)).EndInit();
            grpOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grpShops)).EndInit();
            grpShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grpGroups)).EndInit();
            grpGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbGroupLetter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(clbGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sortControl1)).EndInit();
            sortControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(rbSortByArticleCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbSortByArticleDescription.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
