/*
 * Collects the parameters for the drink dispenser error report and runs it. The constructor builds
 * translated error-type descriptions, creates the controls, sets the date range to the current
 * month and fills the error-type list from those descriptions. When Start is clicked, a dispenser
 * is required and the end date is pushed to the last second of its day. PrepareReport then builds
 * the SQL, whose WHERE clause comes from the controls, selects the rows into the dataset and fills
 * the header labels. _strErrTypeDict is read by the list, the query text and the header, so its
 * keys must match the error_type values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using System.Data;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using System.Data.Common;

using DevExpress.XtraEditors.Controls;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Data.SqlClient;
using DevExpress.Utils;
using System.Data.OleDb;

namespace Report.DrinkDispenser
{
    public partial class DrinkDispenserParametersForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Maps error_type codes 1 to 3 to translated descriptions. Three methods index it
        /// directly, so a code with no entry throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> _strErrTypeDict;

        private DbDateEdit deDateFrom;
        private DbDateEdit deDateTo;
        private QUAVORIXLabelControl lblDateFrom;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblDrinkDispenser;
        private GroupControl gcOperators;
        private DbCheckedListBox clbOperators;
        private QUAVORIXLabelControl lblParametersSet;
        private DbReportParameterSaver dbReportParameterSaver;
        private GroupControl gcErrorTypes;
        private DbCheckedListBox clbErrorTypes;
        private GroupControl gcErrorDates;
        protected DbSearchComboBox cbDrinkDispenser;


        public override Type MasterReportType
        {
            get { return typeof(DrinkDispenserReport); }
        }


        public DrinkDispenserParametersForm()
        {
            // The descriptions must exist before InitializeErrorTypes reads them.
            // InitializeComponent must run before the two calls below, because it creates the
            // controls they write to.
            InitializeErrStrings();

            InitializeComponent();

            InitializeDatePeriod();
            InitializeErrorTypes();
        }

        void InitializeErrStrings()
        {
            _strErrTypeDict = new Dictionary<int, string>();

            _strErrTypeDict.Add(1, Trl.T("The drink dispenser article code is not present in QUAVORIX conversion table"));
            _strErrTypeDict.Add(2, Trl.T("The drink dispenser operator code is not defined in QUAVORIX"));
            _strErrTypeDict.Add(3, Trl.T("The converted article cannot be sold in the drink dispenser till"));
        }

        void InitializeDatePeriod()
        {
            // Example: on 15 March, From is 1 March 00:00. To is 1 March plus one month minus one
            // day, so 31 March 00:00. In a leap year, February gives 29 February.
            deDateFrom.DbValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            deDateTo.DbValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
        }

        void InitializeErrorTypes()
        {
            // The bound of 3 must match the dictionary keys. The query's CASE labels every code
            // other than 1 and 2 with the third text.
            for (int i = 1; i <= 3; i++)
            {
                clbErrorTypes.Items.Add(new DbCheckedListBox.ListboxItem(i, _strErrTypeDict[i]));
            }
        }

        private void DrinkDispenserParametersForm_Load(object sender, EventArgs e)
        {
            // Hides the page orientation group and the currency selector, which this report does
            // not use.
            RemoveUnusedControls(BaseControls.GroupPageOrientation
                               | BaseControls.Currency);
        }


        private void BtnStartClick(object sender, EventArgs e)
        {
            // With no dispenser chosen, the filter in GetQueryFilter would have no id after
            // "drink_dispenser_id =".
            if (cbDrinkDispenser.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Select one drink dispenser from the list."), Trl.T("Error"));
                return;
            }
            // Makes BETWEEN include the whole last day, e.g. 31 March 00:00 becomes 31 March
            // 23:59:59. The value is written back into the control. Taking .Date first keeps
            // repeated clicks from drifting.
            deDateTo.DbValue = SafeConvert.ToDate(deDateTo.DbValue).Date.AddDays(1).AddSeconds(-1);


            // ... show report
            XtraReport report;
            DataSet data;
            // The report runs only if preparation and data selection succeed.
            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true);
            }
        }


        /// <summary>
        /// Both out values are assigned before any step that can return false, so callers always
        /// receive them. The saved custom layout is loaded before data and header texts are
        /// applied.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            DrinkDispenserDataSet ds = new DrinkDispenserDataSet();
            DrinkDispenserReport reportReport = new DrinkDispenserReport();

            report = reportReport;
            data = ds;

            // ... load custom report layout if any
            cbCustomReports.LoadReportState(reportReport);

            // ... prepare and select data
            ReportQueries reportQueries = new ReportQueries();
            // Results go into the dataset table named "DrinkDispenser", which the report binds to.
            reportQueries.Add(ds, "DrinkDispenser", CreateDrinkDispenserQuery());

            // On a failed selection the header labels are left unset and the caller skips
            // execution.
            if (!SelectDataTables(reportQueries)) return false;

            // ... set report layout variables
            SetReportLayoutVariables(reportReport);

            return true;
        }


        private void SetReportLayoutVariables(DrinkDispenserReport drinkDispenserReport)
        {
            if (ReportLogo != null) { drinkDispenserReport.xpbLogo.Image = ReportLogo; }
            drinkDispenserReport.xrtRepHdrDateFromVal.Text = deDateFrom.DbValue.ToString();
            drinkDispenserReport.xrtRepHdrDateToVal.Text = deDateTo.DbValue.ToString();

            // If the result is not the translated "All", the header shows the Value of each
            // checked item, comma-joined. For example, checked values 4 and 7 give "4,7".
            string operators = ReportParameterForm.GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), Trl.T("All"), true);
            if (operators != Trl.T("All"))
            {
                operators = "";
                foreach (CheckedListBoxItem item in clbOperators.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        operators += $"{item.Value},";
                    }
                }
                operators = operators.TrimEnd(',');
            }
            drinkDispenserReport.xrtRepHdrOperatorVal.Text = operators;
            drinkDispenserReport.xrtRepHdrDrinkDispenserVal.Text = cbDrinkDispenser.FullText;

            var errorTypes = "";
            var selectedErrorTypes = clbErrorTypes.GetSelectedItemsIDs();
            // No error type checked shows "All" in the header.
            if (selectedErrorTypes.Count == 0)
            {
                errorTypes = Trl.T("All");
            }
            else
            {
                foreach (var errTypeIdStr in selectedErrorTypes)
                {
                    // IDs come back as strings and are parsed to index the dictionary. For
                    // example, checking 1 and 3 gives two lines, "1:…" and "3:…", and the trailing
                    // line break is trimmed.
                    var errTypeId = int.Parse(errTypeIdStr);
                    errorTypes += $"{errTypeId}:{_strErrTypeDict[errTypeId]}\r\n";
                }
                errorTypes = errorTypes.Trim('\r', '\n');
            }
            drinkDispenserReport.xrtRepHdrDrinkDispenserErrorsVal.Text = errorTypes;

            // Prints the logged-in operator's code and description.
            drinkDispenserReport.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(),
                                                                     Globals.Operator["description"].ToString());

            // The visibility criteria record of the logged-in operator is read to label the
            // report. The ?. operator turns a null field into an empty string, but the joining
            // space is still added.
            var visibilityCrit = Globals.SelectRecord($"SELECT * FROM visibility_criteria WHERE id = {Globals.Operator["visibility_criteria_id"]}");
            drinkDispenserReport.xrlVisibility.Text = visibilityCrit["code"]?.ToString() + " " + visibilityCrit["description"]?.ToString();
        }


        private string CreateDrinkDispenserQuery()
        {
            // Placeholders {0} to {2} take the quoted descriptions, so the CASE column carries the
            // same text as the list. {3} is the filter: "1 = 1" lets every fragment start with
            // AND. LEFT JOINs keep errors whose article or operator has no match, and the article
            // columns fall back to 'n.a.'. Rows are ordered by error type, newest first.
            string query = string.Format(
                                            "SELECT " +
                                            "   dde.error_date                                                   dispenser_error_date, " +
                                            "   COALESCE(dda.dispenser_article_code, dde.dispenser_article_code) dispenser_article_code, " +
                                            "   COALESCE(a.code, 'n.a.')                                         article_code, " +
                                            "   COALESCE(a.description, 'n.a.')                                  article_description, " +
                                            "   dde.quantity                                                     dispenser_quantity, " +
                                            "   dde.error_type                                                   dispenser_error_type, " +
                                            "   CASE WHEN dde.error_type = 1 THEN {0}" +
                                            "        WHEN dde.error_type = 2 THEN {1}" +
                                            "        ELSE                         {2}" +
                                            "        END AS                                                      dispenser_error_decription " +
                                            "FROM " +
                                            "       drink_dispenser_errors    dde " +
                                            "LEFT JOIN operators                 o   ON o.id                       = dde.dispenser_operator_code " +
                                            "INNER JOIN drink_dispensers          dd  ON dd.id                      = dde.drink_dispenser_id " +
                                            "LEFT  JOIN  drink_dispenser_articles dda ON dda.dispenser_article_code = dde.dispenser_article_code AND dda.drink_dispenser_id = dde.drink_dispenser_id " +
                                            "LEFT  JOIN articles                  a   ON a.id                       = dda.article_id " +
                                            "WHERE 1 = 1 {3} " +
                                            "ORDER BY dde.error_type ASC, dde.error_date DESC ",
                                         SqlHelper.Quote(_strErrTypeDict[1]),
                                         SqlHelper.Quote(_strErrTypeDict[2]),
                                         SqlHelper.Quote(_strErrTypeDict[3]),
                                         GetQueryFilter());
            return query;
        }


        private string GetQueryFilter()
        {
            // dateTo already holds the end-of-day time set by BtnStartClick.
            string dateFrom = SqlHelper.TO_DATE(SafeConvert.ToDate(deDateFrom.DbValue), false);
            string dateTo = SqlHelper.TO_DATE(SafeConvert.ToDate(deDateTo.DbValue), false);

            // BtnStartClick has already checked that this value is not DBNull.
            string drinkDispenserID = cbDrinkDispenser.DbValue.ToString();
            // Operators are filtered on o.id, which the query joins to
            // dde.dispenser_operator_code.
            string operatorsSqlFilter = SqlHelper.GetIdListSqlFilter("o.id", new StringCollection[] { clbOperators.GetSelectedItemsIDs() });

            string errorTypesSqlFilter = SqlHelper.GetIdListSqlFilter("dde.error_type", new StringCollection[] { clbErrorTypes.GetSelectedItemsIDs() });

            StringBuilder whereFilter = new StringBuilder();
            // Each fragment starts with AND and ends with a space, so they can be appended
            // directly after "WHERE 1 = 1".
            whereFilter.Append($"AND dde.drink_dispenser_id = {drinkDispenserID} ");
            whereFilter.Append($"AND dde.error_date BETWEEN {dateFrom} AND {dateTo} ");
            whereFilter.Append($"{operatorsSqlFilter} ");
            whereFilter.Append($"{errorTypesSqlFilter} ");

            return whereFilter.ToString();
        }
    }
}
