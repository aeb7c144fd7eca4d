/*
 * Builds the activity log report: the user picks a date and time range, a visibility criterion,
 * and optional shops, tills, operators and activity types, and the form turns these into one SQL
 * query over ACTIVITY_LOG. Load sets today's dates, wires the checked lists and fills the activity
 * list. Choosing a visibility criterion refills the shop, till and operator lists under that
 * criterion's macros. Start runs PrepareReport, which fills the dataset through
 * CreateActivityLogQuery and then writes the chosen filters into the report header through
 * SetReportLayoutVariables. The same preparation serves scheduled runs through the explicit
 * IScheduledReport members.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin;
using QUAVORIX.Utilities;


namespace Report.ActivityLog
{
    public partial class ActivityLogForm : ReportParameterForm, IScheduledReport
    {
        #region String Translations
        /// <summary>
        /// Each label is translated once, when the form instance is created, and then reused in
        /// every query it builds. CreateActivityLogQuery maps stored ACTIVITY_TYPE values 0 to 22
        /// to these fields in declaration order, so adding or reordering a field here means
        /// changing the CASE list to match.
        /// </summary>
        readonly string STR_FRONTEND_STARTUP = Trl.T("STARTUP");
        readonly string STR_FRONTEND_SHUTDOWN = Trl.T("SHUTDOWN");
        readonly string STR_FRONTEND_DELETEART = Trl.T("CANCART");
        readonly string STR_FRONTEND_DELETETRANS = Trl.T("CANCTRANS");
        readonly string STR_FRONTEND_LOGINOPERATOR = Trl.T("LOGIN");
        readonly string STR_FRONTEND_LOGOUTOPERATOR = Trl.T("LOGOUT");
        readonly string STR_FRONTEND_FUNCTIONKEY = Trl.T("KEYFUN");
        readonly string STR_FRONTEND_DELETEMENU = Trl.T("CANCMENU");
        readonly string STR_FRONTEND_INVALIDSHUTDOWN = Trl.T("INVSHUTDOWN");
        readonly string STR_FRONTEND_LOCALDBREFRESHED = Trl.T("LOCALDBREFRESHED");
        readonly string STR_FRONTEND_CHANGEOPERATOR = Trl.T("CHANGEOPERATOR");
        readonly string STR_FRONTEND_TERMINALMODEEX = Trl.T("TERMINALMODEEX");
        readonly string STR_FRONTEND_OPENDRAWERABORTED = Trl.T("OPENDRAWERABORTED");
        readonly string STR_FRONTEND_PLUGINOPERATION = Trl.T("PLUGINOPERATION");
        readonly string STR_FRONTEND_TRAININGTRANS = Trl.T("TRAININGTRANS");
        readonly string STR_FRONTEND_PRICEINFO = Trl.T("PRICEINFO");
        readonly string STR_FRONTEND_PAUSESTART = Trl.T("PAUSESTART");
        readonly string STR_FRONTEND_PAUSEEND = Trl.T("PAUSEEND");
        readonly string STR_FRONTEND_CLOSING_STEP = Trl.T("CLOSINGSTEP");
        readonly string STR_ADMIN_POLICY_CHANGED = Trl.T("PASSWORDPOLICYCHANGE");
        readonly string STR_ADMIN_RESCAN_LOCAL_DBS = Trl.T("ADMINRESCANLOCALDBS");
        readonly string STR_GDPR_OPERATION = Trl.T("GDPROPERATION");
        readonly string STR_ADMIN_PRINT_INVOICE = Trl.T("ADMINPRINTINVOICE");
        #endregion

        #region Override

        /// <summary>
        /// This is the same report type that PrepareReport creates, so the base form and the
        /// preparation code work with one report class.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(ActivityLogReport); }
        }
        #endregion

        #region Constructor
        public ActivityLogForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Load runs before Shown, so the date defaults and the list event bindings are in place
        /// before the visibility combo is set. Both dates start at today's date with no time part;
        /// the time editors add the minutes later.
        /// </summary>
        private void ActivityLogForm_Load(object sender, EventArgs e)
        {
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;
            BindDbCheckedListEvent();
            FillActivities();
            RemoveUnusedControls(BaseControls.CustomReports);
        }

        /// <summary>
        /// The activity list has no fill SQL of its own. Its items come from the
        /// DbActivityLog.ActivityTypes enum, and the checked IDs are later matched against
        /// AL.ACTIVITY_TYPE.
        /// </summary>
        private void FillActivities()
        {
            clbActivities.FillListBox<DbActivityLog.ActivityTypes>();
        }

        /// <summary>
        /// Sets the combo to the logged-in operator's own visibility criterion, so that is the
        /// starting choice.
        /// </summary>
        private void ActivityLogForm_Shown(object sender, EventArgs e)
        {
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// The order matters. The macros are switched to the chosen criterion first, so the
        /// !!VisibilityChildFilter and !!ShopsFilter placeholders in the list SQL expand for it
        /// while the three lists refill. They are then switched back to the operator's own
        /// criterion, so later code that expands macros sees the operator's visibility again.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(),
                               QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            clbOperators.FillListBox();
            clbShops.FillListBox();          
            clbTills.FillListBox();
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// The report is run only when preparation succeeds. On failure, nothing is shown or
        /// printed.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            DevExpress.XtraReports.UI.XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true);
        }

        #endregion

        #region Report Method

        /// <summary>
        /// The dataset and report are assigned to the out parameters before anything can fail, so
        /// callers always receive objects even when this returns false. The header labels are
        /// filled only after the query succeeds.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            ActivityLogDataset dtActivityLogDataset = new ActivityLogDataset();
            ActivityLogReport activityLogReport = new ActivityLogReport();
            data = dtActivityLogDataset;
            report = activityLogReport;

            cbCustomReports.LoadReportState(report);

            ReportQueries reportQueries = new ReportQueries();
            reportQueries.Add(dtActivityLogDataset, "ActivityLog_data", CreateActivityLogQuery());

            if (!SelectDataTables(reportQueries))
            {
                return false;
            }

            SetReportLayoutVariables(activityLogReport);

            return true;
        }

        /// <summary>
        /// Time editors hold minutes after midnight, which are added to the chosen date. For
        /// example, date from 10/07 with 480 gives 10/07 08:00, and date to 10/07 with 1439 gives
        /// 10/07 23:59. BETWEEN includes both ends. Each filter helper adds its own condition to
        /// the WHERE clause, and the result is ordered by timestamp.
        /// </summary>
        private string CreateActivityLogQuery()
        {
            int fromTimeInMinutes = Convert.ToInt32(edTimeFrom.DbValue);
            int toTimeInMinutes = Convert.ToInt32(edTimeTo.DbValue);
            DateTime from = edDateFrom.DateTime.AddMinutes(fromTimeInMinutes);
            DateTime to = edDateTo.DateTime.AddMinutes(toTimeInMinutes);

            // Types outside 0 to 22 show as a single space instead of NULL. The LEFT JOINs keep
            // log rows whose article, till, operator, menu or second operator is missing. The shop
            // is reached only through the till.
            return
                " SELECT  CASE" +
                "    WHEN AL.ACTIVITY_TYPE=0 THEN " + SqlHelper.Quote(STR_FRONTEND_STARTUP) +
                "    WHEN AL.ACTIVITY_TYPE=1 THEN " + SqlHelper.Quote(STR_FRONTEND_SHUTDOWN) +
                "    WHEN AL.ACTIVITY_TYPE=2 THEN " + SqlHelper.Quote(STR_FRONTEND_DELETEART) +
                "    WHEN AL.ACTIVITY_TYPE=3 THEN " + SqlHelper.Quote(STR_FRONTEND_DELETETRANS) +
                "    WHEN AL.ACTIVITY_TYPE=4 THEN " + SqlHelper.Quote(STR_FRONTEND_LOGINOPERATOR) +
                "    WHEN AL.ACTIVITY_TYPE=5 THEN " + SqlHelper.Quote(STR_FRONTEND_LOGOUTOPERATOR) +
                "    WHEN AL.ACTIVITY_TYPE=6 THEN " + SqlHelper.Quote(STR_FRONTEND_FUNCTIONKEY) +
                "    WHEN AL.ACTIVITY_TYPE=7 THEN " + SqlHelper.Quote(STR_FRONTEND_DELETEMENU) +
                "    WHEN AL.ACTIVITY_TYPE=8 THEN " + SqlHelper.Quote(STR_FRONTEND_INVALIDSHUTDOWN) +
                "    WHEN AL.ACTIVITY_TYPE=9 THEN " + SqlHelper.Quote(STR_FRONTEND_LOCALDBREFRESHED) +
                "    WHEN AL.ACTIVITY_TYPE=10 THEN " + SqlHelper.Quote(STR_FRONTEND_CHANGEOPERATOR) +
                "    WHEN AL.ACTIVITY_TYPE=11 THEN " + SqlHelper.Quote(STR_FRONTEND_TERMINALMODEEX) +
                "    WHEN AL.ACTIVITY_TYPE=12 THEN " + SqlHelper.Quote(STR_FRONTEND_OPENDRAWERABORTED) +
                "    WHEN AL.ACTIVITY_TYPE=13 THEN " + SqlHelper.Quote(STR_FRONTEND_PLUGINOPERATION) +
                "    WHEN AL.ACTIVITY_TYPE=14 THEN " + SqlHelper.Quote(STR_FRONTEND_TRAININGTRANS) +
                "    WHEN AL.ACTIVITY_TYPE=15 THEN " + SqlHelper.Quote(STR_FRONTEND_PRICEINFO) +
                "    WHEN AL.ACTIVITY_TYPE=16 THEN " + SqlHelper.Quote(STR_FRONTEND_PAUSESTART) +
                "    WHEN AL.ACTIVITY_TYPE=17 THEN " + SqlHelper.Quote(STR_FRONTEND_PAUSEEND) +
                "    WHEN AL.ACTIVITY_TYPE=18 THEN " + SqlHelper.Quote(STR_FRONTEND_CLOSING_STEP) +
                "    WHEN AL.ACTIVITY_TYPE=19 THEN " + SqlHelper.Quote(STR_ADMIN_POLICY_CHANGED) +
                "    WHEN AL.ACTIVITY_TYPE=20 THEN " + SqlHelper.Quote(STR_ADMIN_RESCAN_LOCAL_DBS) +
                "    WHEN AL.ACTIVITY_TYPE=21 THEN " + SqlHelper.Quote(STR_GDPR_OPERATION) +
                "    WHEN AL.ACTIVITY_TYPE=22 THEN " + SqlHelper.Quote(STR_ADMIN_PRINT_INVOICE) +
                "    ELSE ' '" +
                "  END AS ACTIVITY_TYPE," +
                "  AL.ACTIVITY_TIMESTAMP," +
                "  SHOPS.CODE shopcode," +
                "  SHOPS.DESCRIPTION shopdesc," +
                "  TI.CODE tillcode," +
                "  TI.DESCRIPTION tilldesc," +
                "  OP.CODE opcode," +
                "  OP.DESCRIPTION opdesc," +
                "  ME.CODE menucode," +
                "  ME.DESCRIPTION menudesc," +
                "  AL.QTY_WEIGHT actqty," +
                "  AL.AMOUNT actamount," +
                "  AR.CODE artcode," +
                "  AR.DESCRIPTION artdesc," +
                "  AL.FUNCTION_CODE actfunccode," +
                "  AL.HALL_NUM acthallnum," +
                "  AL.TABLE_NUM acttablenum," +
                "  AL.BILL_NUM actbillnum," +
                "  AL.notes1 notes1," +
                "  AL.notes2 notes2," +
                "  OP2.CODE OP2CODE," +
                "  OP2.DESCRIPTION OP2DESC " +
                "  FROM" +
                "   ACTIVITY_LOG AL " +
                "   LEFT JOIN ARTICLES AR ON AR.ID  = AL.ARTICLE_ID " +
                "   LEFT JOIN TILLS TI ON TI.ID  = AL.TILL_ID " +
                "   LEFT JOIN OPERATORS OP ON OP.ID  = AL.OPERATOR_ID " +
                "   LEFT JOIN MENUS ME ON ME.ID  = AL.MENU_ID " +
                "   LEFT JOIN OPERATORS OP2 ON OP2.ID = AL.SECONDARY_OPERATOR_ID " +
                "   LEFT JOIN SHOPS ON TI.SHOP_ID = SHOPS.ID" +
                "  WHERE" +
                "   AL.ACTIVITY_TIMESTAMP BETWEEN " + SqlHelper.ToChar(from) + " AND " + SqlHelper.ToChar(to) +
                // Visibility
                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()).Replace("AND (", "AND (SHOPS.ID IS NULL OR (") + ")" +
                // additional filters
                SqlHelper.GetIdListSqlFilter("SHOPS.id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("AL.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("OP.id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("AL.ACTIVITY_TYPE", clbActivities.GetSelectedItemsIDs()) +
                " ORDER BY AL.ACTIVITY_TIMESTAMP";
        }

        /// <summary>
        /// The visibility criterion label shows the one chosen in the combo, or the operator's own
        /// if none was chosen. The visibility label shows the operator's own criterion. The ?.
        /// operators turn a null code or description into an empty string in the label text.
        /// </summary>
        private void SetReportLayoutVariables(ActivityLogReport report)
        {
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            report.xrlDateFrom.Text = edDateFrom.DateTime.ToString("d");
            report.xrlDateTo.Text = edDateTo.DateTime.ToString("d");
            report.xrlTimeFrom.Text = edTimeFrom.Time.ToString("t");
            report.xrlTimeTo.Text = edTimeTo.Time.ToString("t");

            // The translated "All" is passed as the text for an empty selection, which means the
            // query applies no filter for that list.
            string parameter = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlShops.Text = parameter;

            parameter = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = parameter;

            parameter = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = parameter;

            // Descriptions are taken in the report language rather than the UI language, and
            // joined with commas. For example, two checked types give "A, B", while none gives
            // "All".
            List<string> activityTypeDescriptions = clbActivities.GetSelectedItemsDescriptions<QUAVORIX.Core.DataClasses.DbActivityLog.ActivityTypes>(ReportLanguage);
            string activityTypeDescriptionsFormatted = string.Join(", ", activityTypeDescriptions);
            report.xrlActivityTypes.Text = !string.IsNullOrEmpty(activityTypeDescriptionsFormatted) ? activityTypeDescriptionsFormatted : TranslateReport("All");

            DbDataRecord dsTemp = QUAVORIX.Admin.Components.Globals.SelectRecord(
                String.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteria.Text = dsTemp["code"]?.ToString() + " " +
                dsTemp["description"]?.ToString();

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                Globals.Operator["code"].ToString(),
                Globals.Operator["description"].ToString());

            DbDataRecord dsVisibility = QUAVORIX.Admin.Components.Globals.SelectRecord(
                "select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]?.ToString());
            report.xrlVisibility.Text = dsVisibility["code"]?.ToString() + " " +
                dsVisibility["description"]?.ToString();
        }

        /// <summary>
        /// Starts from the operator's own criterion and uses the combo's value only when it is not
        /// DBNull. Both the list refill and the query therefore fall back to the operator's
        /// visibility when the combo is empty.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int visibilityCriteriaID = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if ((cbVisibilityCriteria.DbValue != DBNull.Value))
                visibilityCriteriaID = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            return visibilityCriteriaID;
        }

        #endregion

        #region DbCheckedList Events

        /// <summary>
        /// Binds both handlers to every list in CheckedListBoxes, so a check change or a search
        /// edit in any of them re-evaluates the Clear button.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox dbCheckedListBox in CheckedListBoxes)
            {
                dbCheckedListBox.SearchTextChanged += new EventHandler(SearchTextChanged);
                dbCheckedListBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(ItemCheck);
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
        /// Clears each list in turn. The button's enabled state is not recomputed here.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            foreach (DbCheckedListBox dbCheckedListBox in CheckedListBoxes)
            {
                dbCheckedListBox.Clear();
            }
        }

        /// <summary>
        /// Enabled when at least one list has search text or a checked item. The loop stops at the
        /// first such list. With no lists, or none in use, the button stays disabled.
        /// </summary>
        private void EnableClearButton()
        {
            bool enable = false;
            foreach (DbCheckedListBox checkedListBox in CheckedListBoxes)
            {
                enable = !string.IsNullOrEmpty(checkedListBox.SearchText) || checkedListBox.GetSelectedItemsIDs().Count > 0;
                if (enable)
                {
                    break;
                }
            }
            btnClear.Enabled = enable;
        }
        #endregion

        #region IScheduledReport Members

        /// <summary>
        /// These explicit interface members let a scheduler read and set the report name and its
        /// saved parameters through the form's own properties.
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

        /// <summary>
        /// The print and mail members forward to the form's own methods. Preparation runs in those
        /// shared methods, not here.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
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
    }
}
