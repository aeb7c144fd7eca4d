/*
 * Drives the audit log report's parameter screen. The constructor fills the date range and the two
 * enum combos. Start records the access, stretches the To date to the end of its day, then builds
 * and runs the report. PrepareReport creates the report and data set, fills them with one query
 * built by CreateAuditLogQuery from the filter in GetQueryFilter, and on success copies the chosen
 * parameters into the report's labels. The IScheduledReport members forward to the form's own
 * members, so scheduled runs print, mail and save the same way as interactive ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.AuditLog
{
    public partial class AuditLogParametersForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Writes an audit entry each time Start is pressed; built in the constructor after the
        /// controls are set up.
        /// </summary>
        private readonly AuditLogManager logger;

        public override Type MasterReportType => typeof(AuditLogReport);

        public AuditLogParametersForm()
        {
            this.InitializeComponent();
            this.InitializeDatePeriod();
            this.InitializeActivityType();
            this.InitializeActivity();
            this.logger = new AuditLogManager(Globals.DbAlias, Admin.GetSystemParameters().Country);
        }

        private void InitializeDatePeriod()
        {
            // Both bounds come from the current month: in a 30-day month the range is the 1st to
            // the 30th, since the To date is the 1st plus one month minus one day.
            this.deDateFrom.DbValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.deDateTo.DbValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
        }

        private void InitializeActivity()
        {
            this.cbActivity.Properties.Items.AddEnum<LogActivity>();
            // The default member (All) stands for every activity, so the combo starts on it.
            this.cbActivity.SelectedIndex = 0;
        }

        private void InitializeActivityType()
        {
            this.cbActivityType.Properties.Items.AddEnum<LogActivityType>();
            // The default member (All) stands for every type, so the combo starts on it.
            this.cbActivityType.SelectedIndex = 0;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The access is logged before the report is prepared, so it is recorded even when data
            // selection later fails.
            this.logger.Log(transactionId: null, transNum: null, transDate: null, logActivityType: LogActivityType.Admin, activity: QUAVORIX.Core.DataClasses.LogActivity.LogAccess2021,
                            activityNote: string.Empty, operatorId: SafeConvert.ToInt32(Globals.Operator["id"]), tillId: null,
                            softwareVersion: Globals.AdminVersion);

            // Moves the To date to the last second of its day, so the BETWEEN filter takes in that
            // whole day: a To date of the 31st becomes 23:59:59 on the 31st. Because .Date
            // truncates first, pressing Start again gives the same value rather than adding
            // another day.
            this.deDateTo.DbValue = SafeConvert.ToDate(this.deDateTo.DbValue, DateTime.Now, null).Date.AddDays(1).AddSeconds(-1);

            if (this.PrepareReport(out XtraReport report, out DataSet data))
            {
                base.ExecuteReport(report, data, true, null, true);
            }
        }

        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            AuditLogDataSet _data = new AuditLogDataSet();
            AuditLogReport _report = new AuditLogReport();

            report = _report;
            data = _data;

            // The saved custom layout is loaded onto the new report before any data is bound to
            // it.
            base.cbCustomReports.LoadReportState(_report);

            var reportQueries = new ReportQueries();

            reportQueries.Add(_data, tableName: "AuditLog", query: this.CreateAuditLogQuery());

            // When selection fails the method returns false and ExecuteReport is never reached;
            // the out values are already assigned, as C# requires.
            if (!base.SelectDataTables(reportQueries))
            {
                return false;
            }
            // Labels are filled only after a successful selection.
            this.SetReportLayoutVariables(_report);

            return true;
        }

        private void SetReportLayoutVariables(AuditLogReport auditLogReport)
        {
            if (this.ReportLogo != null)
            {
                auditLogReport.xpbLogo.Image = this.ReportLogo;
            }

            auditLogReport.xrlDateFrom.Text = this.deDateFrom.DbValue.ToString();
            auditLogReport.xrlDateTo.Text = this.deDateTo.DbValue.ToString();
            auditLogReport.xrlActivityTypes.Text = ((LogActivityType)cbActivityType.DbValue).ToString();
            // Shows the combo's raw value followed by its enum name.
            auditLogReport.xrlActivity.Text = $"{this.cbActivity.DbValue} {(LogActivity)cbActivity.DbValue}";

            // Tills and operators are turned into code lists in the same way, from the IDs
            // currently checked.
            string value = ReportParameterForm.GetCodesFromIDs("tills", this.clbTills.GetSelectedItemsIDs(), Trl.T("All"), true);
            auditLogReport.xrlTills.Text = value;

            value = ReportParameterForm.GetCodesFromIDs("operators", this.clbOperators.GetSelectedItemsIDs(), Trl.T("All"), true);
            auditLogReport.xrlOperators.Text = value;

            auditLogReport.xrlPrintedBy.Text =
                base.TranslateReport("Printed by {0} {1}",
                          Globals.Operator["code"].ToString(),
                          Globals.Operator["description"].ToString());

            var vis_crit = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]?.ToString());
            // A null code or description prints as nothing, since a null string concatenates as
            // empty.
            auditLogReport.xrlVisibility.Text = vis_crit["code"]?.ToString() + " " + vis_crit["description"]?.ToString();

        }

        private string CreateAuditLogQuery()
        {
            const string query = "SELECT " +
                                     "al.creation_timestamp creationTimestamp, " +
                                     "al.activity_type ActivityType, " +
                                     "al.activity_code ActivityCode, " +
                                     "al.activity_description ActivityDescription, " +
                                     "al.activity_note Note, " +
                                     "CAST(t.code AS VARCHAR(30)) ||' '|| t.description Till, " +
                                     "CAST(o.code AS VARCHAR(30)) ||' '|| o.description \"Operator\", " +
                                     "al.software_version SoftwareVersion, " +
                                     "al.signature_extract LogSignature, " +
                                     "al.trans_num TransNum " +
                             "FROM " +
                                  "audit_log al " +
                             "LEFT JOIN " +
                                  "operators o " +
                             "ON o.id = al.operator_id " +
                             "LEFT JOIN " +
                                  "tills t " +
                             "ON t.id = al.till_id " +
                             "WHERE 1 = 1 {0} " +
                             "ORDER BY al.creation_timestamp DESC";

            // The filter goes after WHERE 1 = 1, so every piece can start with AND whether or not
            // any other piece is present.
            return string.Format(query, this.GetQueryFilter());
        }

        private string GetQueryFilter()
        {
            const string query =
                "AND al.creation_timestamp BETWEEN {0} AND {1} ";

            const string activityTypeFilter =
                "AND al.activity_type = {0} ";

            const string activityFilter =
                "AND al.activity_code = {0} ";

            // An empty date falls back to the current time before being turned into SQL date text.
            var dateFrom = SqlHelper.TO_DATE(SafeConvert.ToDate(deDateFrom.DbValue, DateTime.Now, null), false);
            var dateTo = SqlHelper.TO_DATE(SafeConvert.ToDate(deDateTo.DbValue, DateTime.Now, null), false);
            var selectedType = ((LogActivityType)cbActivityType.DbValue).ToString();
            var selectedActivity = cbActivity.DbValue.ToString();
            string operatorIDFilter = SqlHelper.GetIdListSqlFilter("o.id", this.clbOperators.GetSelectedItemsIDs());
            string tillIDFilter = SqlHelper.GetIdListSqlFilter("t.id", this.clbTills.GetSelectedItemsIDs());

            StringBuilder resquery = new StringBuilder();
            // The date range is always applied; the other pieces are optional.
            resquery.Append(string.Format(query, dateFrom, dateTo));

            // The type filter is added only when the chosen member is not the enum's default one,
            // which the constructor starts the combo on. The type is matched by its enum name,
            // while the activity below is matched by the combo value's own string form.
            if (selectedType != default(LogActivityType).ToString())
            {
                resquery.Append(string.Format(activityTypeFilter, SqlHelper.Quote(selectedType)));
            }
            if (((LogActivity)cbActivity.DbValue).ToString() != default(LogActivity).ToString())
            {
                resquery.Append(string.Format(activityFilter, SqlHelper.Quote(selectedActivity)));
            }

            // Operator and till filters are appended last, each followed by a space to keep it
            // apart from the next piece.
            resquery.Append($"{operatorIDFilter} ");
            resquery.Append($"{tillIDFilter} ");

            return resquery.ToString();
        }

        private void AuditLogParametersForm_Load(object sender, EventArgs e)
        {
            this.RemoveUnusedControls(0);
        }

        void IScheduledReport.Print(string printer)
        {
            // Each IScheduledReport member only forwards to the form member of the same name.
            this.Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            this.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            this.Save(path, format);
        }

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

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            this.SendByMail(smtp, mailRecipients, format);
        }
    }
}
