/*
 * Collects report options and builds one of two permission reports: a side-by-side comparison of
 * up to six permission profiles, or a listing per operator. A radio pair switches the mode, which
 * refills the shared checked list with profiles or operators and records the mode in _reportMode.
 * On start, the click handler validates the choices. The matching Prepare method then runs SQL
 * into a typed dataset, reworks the rows in memory against the admin and till permission
 * catalogues, and fills report labels before ExecuteReport runs. The catalogue lookups built in
 * the Load handler must exist before an operators report is processed, and the IScheduledReport
 * members pass print, mail and save calls to the base form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace Report.ProfilePermissions
{
    public  partial class ProfilePermissionParameterForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Current mode, set only by PopulateFieldAndList from the Profiles radio button;
        /// start-time validation and the choice of report branch on it.
        /// </summary>
        private ReportMode _reportMode;
        /// <summary>
        /// Catalogue lookups keyed by function name, built once in the Load handler.
        /// ProcessOperatorsLandscaperReportDataSet uses them to attach descriptions and to learn
        /// whether a function is a plain allow/deny flag.
        /// </summary>
        private Dictionary<string, Permission> _adminPermissions;
        private Dictionary<string, Permission> _tillPermissions;
        /// <summary>
        /// One map per report column, from function name to the stored permission as text, for
        /// profile columns 1 to 6. PopulateProfilesDictionaries fills only as many maps as profiles
        /// were fetched, so higher-numbered maps may be null or hold an earlier run's data; they
        /// are read only when the column count reaches them.
        /// </summary>
        private Dictionary<string, string> profileAdmin1;
        private Dictionary<string, string> profileAdmin2;
        private Dictionary<string, string> profileAdmin3;
        private Dictionary<string, string> profileAdmin4;
        private Dictionary<string, string> profileAdmin5;
        private Dictionary<string, string> profileAdmin6;
        /// <summary>
        /// Till counterparts of the admin maps above, filled and read with the same column
        /// numbering.
        /// </summary>
        private Dictionary<string, string> profileTill1;
        private Dictionary<string, string> profileTill2;
        private Dictionary<string, string> profileTill3;
        private Dictionary<string, string> profileTill4;
        private Dictionary<string, string> profileTill5;
        private Dictionary<string, string> profileTill6;

        public ProfilePermissionParameterForm()
        {
            InitializeComponent();
        }

        #region SQL Queries

        /// <summary>
        /// Builds the detail query for the operators report: one SELECT over admin permissions and
        /// one over till permissions, each joined through the operator's profile and limited to the
        /// chosen operator ids. Only the selects whose checkbox is ticked are kept, joined by UNION
        /// when both are. For example, admin only gives "adminSelect ORDER BY 1, 2", and both give
        /// "adminSelect UNION tillSelect ORDER BY 1, 2", sorted by itemType then operator_id.
        /// permission_desc and function_desc come back as constant columns that
        /// ProcessOperatorsLandscaperReportDataSet fills in later.
        /// </summary>
        private string CreateTransactionQueryForOperators(StringCollection operatorIdsList)
        {
            var adminSelect = @"SELECT DISTINCT 'ADMIN' itemType, o.id operator_id, o.code operator_code, o.description operator_desc, p.id profile_id,
      p.code profile_code, p.description profile_desc, function_name, permission, '' permission_desc, '' function_desc
      FROM operators o 
        INNER JOIN permission_profiles p ON o.permission_profile_id=p.id
        INNER JOIN admin_permissions a ON a.permission_profile_id=o.permission_profile_id
      WHERE 1=1 
      " + SqlHelper.GetIdListSqlFilter("o.id", operatorIdsList);

            var tillSelect = @"SELECT DISTINCT 'TILL' itemType, o.id operator_id, o.code operator_code, o.description operator_desc, p.id profile_id,
      p.code profile_code, p.description profile_desc, function_name, permission, '' permission_desc, '' function_desc
      FROM operators o
        INNER JOIN permission_profiles p ON o.permission_profile_id = p.id
        INNER JOIN till_permissions a ON a.permission_profile_id = o.permission_profile_id
      WHERE 1 = 1
      " + SqlHelper.GetIdListSqlFilter("o.id", operatorIdsList);

            // With neither box ticked, only the ORDER BY clause would remain; btnStart_Click
            // rejects that case before any query is built.
            var admin_join_till_query = (dbCheckAdmin.Checked ? adminSelect : "") + @"
      " + (dbCheckAdmin.Checked && dbCheckTill.Checked ? "UNION" : "") + @"
      " + (dbCheckTill.Checked ? tillSelect : "") + @"
      ORDER BY 1, 2";

            return admin_join_till_query;
        }

        /// <summary>
        /// Builds the header query for the operators report: one row per selected operator with its
        /// profile id, code and description, sorted by operator id then code.
        /// AddMissingDefaultPermissions relies on this table holding a row for every selected id.
        /// </summary>
        private string CreateTransactionQueryForOperatorsGroup(StringCollection operatorIdsList)
        {
            return @"SELECT DISTINCT o.id operator_id, o.code operator_code, o.description operator_desc, p.id profile_id,
      p.code profile_code, p.description profile_desc
      FROM operators o 
        INNER JOIN permission_profiles p ON o.permission_profile_id=p.id
      WHERE 1=1 " + SqlHelper.GetIdListSqlFilter("o.id", operatorIdsList) + @"
      ORDER by 1, 2";
        }

        /// <summary>
        /// Lists the profiles ticked in the list box. Each description is translated into the
        /// report language when a lan_permission_profiles row exists, and the base description is
        /// used otherwise. Rows are ordered by description then code, and that order decides which
        /// report column each profile lands in.
        /// </summary>
        private string CreateTransactionQueryForProfiles()
        {
            var query = $@"SELECT pp.id,pp.code,COALESCE(lol.description, pp.description) description " +
                        @$"FROM  permission_profiles pp " +
                        $"LEFT JOIN lan_permission_profiles lol ON(lol.field_name = 'DESCRIPTION' AND lol.language_id = {Trl.LanguageCodeToHash(ReportLanguage)} AND lol.parent_id = pp.id) " +
                        @$"WHERE 1 = 1 " + SqlHelper.GetIdListSqlFilter("pp.id", clbOperatorsProfiles.GetSelectedItemsIDs()) +
                        @$"ORDER by 3,2";
            return query;
        }

        /// <summary>
        /// Reads every admin permission row of one profile. The description and functionName
        /// columns both come from function_name; PopulateProfileDictionary reads only functionName
        /// and permission.
        /// </summary>
        private string CreateTransactionQueryForAdminPermissions(int profileId)
        {
            var query = $"SELECT  'admin' as itemType,pp.id profileId ,ap.function_name description,ap.function_name functionName, ap.permission,'' permissionDescription " +
                        @$"FROM  admin_permissions ap " +
                        @$"JOIN permission_profiles  pp  ON ap.permission_profile_id = pp.id " +
                        @$"WHERE pp.id = {profileId}" +
                        @$" order by 3 ";
            return query;
        }

        /// <summary>
        /// Till counterpart of the admin permission query, with the same columns and ordering, so
        /// PopulateProfileDictionary can read either result the same way.
        /// </summary>
        private string CreateTransactionQueryForTillPermissions(int profileId)
        {
            var query = $"SELECT 'till' as itemType,pp.id profileId ,tp.function_name description, tp.function_name functionName, tp.permission, '' permissionDescription " +
                        @$"FROM  till_permissions tp "+
                        @$"JOIN permission_profiles  pp  ON tp.permission_profile_id = pp.id " +
                        @$"WHERE pp.id = {profileId}" +
                        @$" order by 3 ";
            return query;
        }
        #endregion

        #region DbController Events

        /// <summary>
        /// Validates before running. At least one of the admin and till boxes must be ticked.
        /// Profile mode allows at most six selections, because the profile report has six columns.
        /// At least one item must be selected, with a message that fits the mode. Any failure shows
        /// an error and returns before any query is built. Otherwise the handler calls the Prepare
        /// method for the current mode and runs the report only when that method returns true.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (!dbCheckTill.Checked && !dbCheckAdmin.Checked)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Check at least one permission type."), Trl.T("Error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_reportMode == ReportMode.Profiles && clbOperatorsProfiles.GetSelectedItemsIDs().Count > 6)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Max 6 profiles allowed."), Trl.T("Error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (clbOperatorsProfiles.GetSelectedItemsIDs().Count == 0)
            {
                if (_reportMode == ReportMode.Profiles)
                {
                    QUAVORIXMessageBox.Show(this, Trl.T("Check at least one profile."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (_reportMode == ReportMode.Operators)
                {
                    QUAVORIXMessageBox.Show(this, Trl.T("Check at least one operator."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            if (_reportMode == ReportMode.Profiles)
            {
                if (PrepareProfilesLandscapeReport(out XtraReport report, out DataSet data))
                {
                    ExecuteReport(report, data, true, null, true);
                }
            }
            else if (_reportMode == ReportMode.Operators)
            {
                if (PrepareOperatorsLandscapeReport(out XtraReport report, out DataSet data))
                {
                    ExecuteReport(report, data, true, null, true);
                }
            }
        }

        /// <summary>
        /// Builds the profile comparison report. The profiles query fills a
        /// ProfilePermissionsDataset, whose rows in query order give both the column headers and
        /// profileIdList. ProcessProfilesLandscaperReportDataSet then writes rows into the separate
        /// landscape dataset, which is what the report receives as data. The method returns false
        /// only when the query step fails; the out parameters are assigned first, so they are set
        /// on every path.
        /// </summary>
        protected bool PrepareProfilesLandscapeReport(out XtraReport report, out DataSet data)
        {
            var profilesPermissionLandscape = new ProfilePermissionLandscapeDataset();
            var profilesPermission = new ProfilePermissionsDataset();
            var reportP = new ProfilePermissionLandscapeReport(this);
            data = profilesPermissionLandscape;
            report = reportP;
            var qb = new ReportQueries();

            // Only the profiles table is queried here. Each profile's permissions are read later
            // by PopulateProfileDictionary, with one query per profile and type.
            qb.Add(profilesPermission, "profiles", CreateTransactionQueryForProfiles());

            if (!SelectDataTables(qb))
            {
                return false;
            }

            var profileIdList = new List<int>();
            var numberOfProfiles = 0;
            // The position in the loop picks the header column. For example, if the query returns
            // profiles P, Q and R in that order, P heads column 1, Q column 2 and R column 3,
            // numberOfProfiles ends at 3, and headers 4 to 6 are not set here.
            foreach (ProfilePermissionsDataset.profilesRow row in profilesPermission.profiles)
            {
                profileIdList.Add(row.id);
                if (numberOfProfiles == 0)
                {
                    reportP.xrTableProfile1.Text = row.description;
                }
                if (numberOfProfiles == 1)
                {
                    reportP.xrTableProfile2.Text = row.description;
                }
                if (numberOfProfiles == 2)
                {
                    reportP.xrTableProfile3.Text = row.description;
                }
                if (numberOfProfiles == 3)
                {
                    reportP.xrTableProfile4.Text = row.description;
                }
                if (numberOfProfiles == 4)
                {
                    reportP.xrTableProfile5.Text = row.description;
                }
                if (numberOfProfiles == 5)
                {
                    reportP.xrTableProfile6.Text = row.description;
                }
                numberOfProfiles++;
            }

            // Must run after the loop, because the order of profileIdList has to match the header
            // order just written.
            ProcessProfilesLandscaperReportDataSet(profilesPermissionLandscape, profilesPermission, profileIdList);


            reportP.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(),
                Globals.Operator["description"].ToString());


            //selecting the number of profiles that were used to run the report and passign it to the repo;
            reportP.numberOfProfilesToPrint.Value = numberOfProfiles;

            // The visibility line shows the code and description of the visibility_criteria row
            // that the current Globals.Operator record points to.
            var visibilityRecord = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            reportP.xrlVisibility.Text = visibilityRecord["code"] + " " + visibilityRecord["description"];
            return true;
        }

        /// <summary>
        /// Builds the operators report. The operatorsGroup query always runs, while the detailed
        /// operators query is added only when details are requested. The same dataset is bound to
        /// the operator subreport before the queries run. After a successful load, missing default
        /// permissions are added, detail rows get descriptions, and a warning label appears when
        /// any function name was not found in the catalogues.
        /// </summary>
        protected bool PrepareOperatorsLandscapeReport(out XtraReport report, out DataSet data)
        {
            var operatorsPermission = new OperatorPermissionsDataset();
            var reportP = new OperatorPermissionLandscapeReport(this);

            data = operatorsPermission;
            report = reportP;

            var qb = new ReportQueries();

            var operatorIdsList = clbOperatorsProfiles.GetSelectedItemsIDs();

            if (dbCheckOperatorDetails.Checked)
            {
                qb.Add(operatorsPermission, "operators", CreateTransactionQueryForOperators(operatorIdsList));
            }
            qb.Add(operatorsPermission, "operatorsGroup", CreateTransactionQueryForOperatorsGroup(operatorIdsList));
            reportP.xrSubreportOperator.ReportSource.DataSource = operatorsPermission;

            if (!SelectDataTables(qb))
            {
                return false;
            }

            if (dbCheckOperatorDetails.Checked)
            {
                // Runs only with details on, because only then is the operators table filled. It
                // also needs the operatorsGroup rows that SelectDataTables has just loaded.
                AddMissingDefaultPermissions(operatorIdsList, operatorsPermission);
            }

            // alertFlag counts detail rows whose function name is not in the catalogues; any
            // positive count makes lblPermissionNotLoad visible.
            var alertFlag = ProcessOperatorsLandscaperReportDataSet(operatorsPermission);

            if (alertFlag > 0)
            {
                reportP.lblPermissionNotLoad.Visible = true;
            }
            reportP.HideDetail = !dbCheckOperatorDetails.Checked;
            reportP.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(),
                Globals.Operator["description"].ToString());

            var visibilityRecord = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            reportP.xrlVisibility.Text = visibilityRecord["code"] + " " + visibilityRecord["description"];
            return true;
        }

        #endregion DbController Events

        #region Private Methods

        /// <summary>
        /// Fills gaps in the detail table for each selected operator and each ticked permission
        /// type. Every catalogue function with no row for that operator gets a new row with
        /// permission FullAccess, copying the operator and profile columns from operatorsGroup. For
        /// example, if the till catalogue holds F1, F2 and F3 and the query returned only F2 for
        /// operator 7, rows for F1 and F3 are added. The table is sorted again at the end, because
        /// added rows are appended after the query's ordered rows.
        /// </summary>
        private void AddMissingDefaultPermissions(StringCollection operatorIdsList, OperatorPermissionsDataset operatorData)
        {
            foreach (string id in operatorIdsList)
            {
                // First() throws InvalidOperationException when operatorsGroup has no row for an
                // id, so every selected id must come back from the group query. The id goes into
                // the filter expression unquoted, so it has to be numeric.
                var rowOperator = operatorData.operatorsGroup.Select($"operator_id = {id}").First();
                if (dbCheckAdmin.Checked)
                {
                    addMissingDefaultPermissions("ADMIN", rowOperator);
                }
                if (dbCheckTill.Checked)
                {
                    addMissingDefaultPermissions("TILL", rowOperator);
                }

                void addMissingDefaultPermissions(string itemType, DataRow rowOperator)
                {
                    var permissionList = itemType == "TILL" ? QUAVORIX.Admin.Admin.TillPermissionList : QUAVORIX.Admin.Admin.AdminPermissionList;
                    // Keeps only catalogue entries with no matching row for this type, operator
                    // and function name, so rows the query already returned are never duplicated.
                    foreach (var permission in permissionList.Where(x => operatorData.operators.Select($"itemType = '{itemType}' AND operator_id = {rowOperator["operator_id"]} AND function_name = '{x.FunctionName}'").Length == 0))
                    {
                        OperatorPermissionsDataset.operatorsRow rowToAdd = operatorData.operators.NewoperatorsRow();
                        rowToAdd["itemType"] = itemType;
                        rowToAdd["operator_id"] = rowOperator["operator_id"];
                        rowToAdd["operator_code"] = rowOperator["operator_code"];
                        rowToAdd["operator_desc"] = rowOperator["operator_desc"];
                        rowToAdd["profile_id"] = rowOperator["profile_id"];
                        rowToAdd["profile_code"] = rowOperator["profile_code"];
                        rowToAdd["profile_desc"] = rowOperator["profile_desc"];
                        rowToAdd["function_name"] = permission.FunctionName;
                        rowToAdd["permission"] = (int)Permissions.FullAccess;
                        rowToAdd["permission_desc"] = "";
                        rowToAdd["function_desc"] = "";
                        operatorData.operators.AddoperatorsRow(rowToAdd);
                    }
                }
            }
            // Sorting by itemType then operator_id puts the added rows next to the rows the query
            // returned for that operator.
            SortDataTable(operatorData.operators.DataSet, "operators", new[] { "itemType", "operator_id" });
        }

        /// <summary>
        /// Fills the landscape dataset with one permissionList row per function in each ticked
        /// catalogue, admin rows first and then till rows. Each row gets a translated function name
        /// and a description, which falls back to the raw function name when the catalogue
        /// description is empty. It also gets one permission text per profile column. Every
        /// catalogue function appears even if no profile stores it, in which case GetPermission
        /// reports Allowed. The per-column maps are loaded by the first call, before they are read.
        /// </summary>
        private void ProcessProfilesLandscaperReportDataSet(ProfilePermissionLandscapeDataset profileDataForLandscape, ProfilePermissionsDataset profileData, List<int> profilesId)
        {
            PopulateProfilesDictionaries(profilesId);
            var profilesPermissionSize = profilesId.Count;
            if (dbCheckAdmin.Checked)
            {
                foreach (Permission functionPermision in QUAVORIX.Admin.Admin.AdminPermissionList)
                {
                    var row = profileDataForLandscape.permissionList.NewpermissionListRow();
                    var function = functionPermision.FunctionName;

                    row.functionName = TranslateReport(functionPermision.FunctionName);
                    row.description = TranslateReport(functionPermision.Description);
                    if (functionPermision.Description == string.Empty)
                    {
                        row.description = functionPermision.FunctionName;
                    }
                    row.itemType = TranslateReport("Admin");
                    // Column N is filled only when at least N profiles were fetched. For example,
                    // with two profiles, profilePermission3 to 6 stay unassigned and the maps for
                    // those columns are never read.
                    if (profilesPermissionSize >= 1)
                    {
                        row.profilePermission1 = GetPermission(function, functionPermision.Boolean, profileAdmin1);
                    }

                    if (profilesPermissionSize >= 2)
                    {
                        row.profilePermission2 = GetPermission(function, functionPermision.Boolean, profileAdmin2);
                    }

                    if (profilesPermissionSize >= 3)
                    {
                        row.profilePermission3 = GetPermission(function, functionPermision.Boolean, profileAdmin3);
                    }

                    if (profilesPermissionSize >= 4)
                    {
                        row.profilePermission4 = GetPermission(function, functionPermision.Boolean, profileAdmin4);
                    }

                    if (profilesPermissionSize >= 5)
                    {
                        row.profilePermission5 = GetPermission(function, functionPermision.Boolean, profileAdmin5);
                    }

                    if (profilesPermissionSize >= 6)
                    {
                        row.profilePermission6 = GetPermission(function, functionPermision.Boolean, profileAdmin6);
                    }

                    profileDataForLandscape.permissionList.AddpermissionListRow(row);
                }
            }
            if (dbCheckTill.Checked)
            {
                foreach (Permission functionPermision in QUAVORIX.Admin.Admin.TillPermissionList)
                {
                    var row = profileDataForLandscape.permissionList.NewpermissionListRow();
                    var function = functionPermision.FunctionName;

                    row.functionName = TranslateReport(functionPermision.FunctionName);
                    row.description = TranslateReport(functionPermision.Description);
                    if (functionPermision.Description == string.Empty)
                    {
                        row.description = functionPermision.FunctionName;
                    }
                    row.itemType = TranslateReport("Till");
                    if (profilesPermissionSize >= 1)
                    {
                        row.profilePermission1 = GetPermission(function, functionPermision.Boolean, profileTill1);
                    }

                    if (profilesPermissionSize >= 2)
                    {
                        row.profilePermission2 = GetPermission(function, functionPermision.Boolean, profileTill2);
                    }

                    if (profilesPermissionSize >= 3)
                    {
                        row.profilePermission3 = GetPermission(function, functionPermision.Boolean, profileTill3);
                    }

                    if (profilesPermissionSize >= 4)
                    {
                        row.profilePermission4 = GetPermission(function, functionPermision.Boolean, profileTill4);
                    }

                    if (profilesPermissionSize >= 5)
                    {
                        row.profilePermission5 = GetPermission(function, functionPermision.Boolean, profileTill5);
                    }

                    if (profilesPermissionSize >= 6)
                    {
                        row.profilePermission6 = GetPermission(function, functionPermision.Boolean, profileTill6);
                    }

                    profileDataForLandscape.permissionList.AddpermissionListRow(row);
                }
            }
        }

        /// <summary>
        /// With details on, matches each detail row of a ticked type against its catalogue. A known
        /// function gets the catalogue description and a permission text shaped by the entry's
        /// Boolean flag. An unknown one gets its function name followed by an asterisk, is shown as
        /// allow/deny, and adds one to the returned count. Rows of an unticked type, or all rows
        /// when details are off, are left unchanged, and the count then stays 0. The lookups come
        /// from the Load handler, so this must not run before the form has loaded.
        /// </summary>
        private int ProcessOperatorsLandscaperReportDataSet(OperatorPermissionsDataset operatorData)
        {
            int alertFlag = 0;
            if (dbCheckOperatorDetails.Checked)
            {
                foreach (OperatorPermissionsDataset.operatorsRow row in operatorData.operators)
                {
                    if (row.itemType.Equals("ADMIN") && dbCheckAdmin.Checked)
                    {
                        var permissionValue = row.function_name;
                        Permission permission = null;
                        // TryGetValue leaves permission null on a miss, which sends the row to the
                        // asterisk branch.
                        _adminPermissions.TryGetValue(permissionValue, out permission);
                        if (permission != null)
                        {
                            row.function_desc = permission.Description;
                            row.permission_desc = PermissionString(row.permission, permission.Boolean);
                        }
                        else
                        {
                            row.function_desc = permissionValue + "*";
                            row.permission_desc = PermissionString(row.permission, true);
                            alertFlag++;
                        }
                    }
                    if (row.itemType.Equals("TILL") && dbCheckTill.Checked)
                    {
                        var permissionValue = row.function_name;
                        Permission permission = null;
                        _tillPermissions.TryGetValue(permissionValue, out permission);
                        if (permission != null)
                        {
                            row.function_desc = permission.Description;
                            row.permission_desc = PermissionString(row.permission, permission.Boolean);
                        }
                        else
                        {
                            row.function_desc = permissionValue + "*";
                            row.permission_desc = PermissionString(row.permission, true);
                            alertFlag++;
                        }
                    }
                }
            }
            return alertFlag;
        }

        /// <summary>
        /// Turns one function's stored permission into report text. A missing key makes TryGetValue
        /// set value to null, and the function then reads as Allowed. A found value is parsed into
        /// Permissions, which accepts an enum name or a numeric string, and is formatted by
        /// PermissionString. Text that is neither a name nor a number makes Enum.Parse throw.
        /// isDual carries the catalogue's Boolean flag, so true limits the result to Denied or
        /// Allowed.
        /// </summary>
        private string GetPermission(string key, bool isDual, Dictionary<string, string> permissionDic)
        {
            string value = "";
            permissionDic.TryGetValue(key, out value);
            if (value != null)
            {
                var permissionObject = (Permissions)Enum.Parse(
                    typeof(Permissions), value);
                return PermissionString(permissionObject, isDual);
            }
            else
            {
                return TranslateReport("Allowed");
            }
        }

        /// <summary>
        /// Loads the admin and till maps for as many columns as there are ids, up to six; column N
        /// takes profileIdList[N-1], and ids past the sixth are ignored. Each column costs two
        /// queries, so six profiles issue twelve.
        /// </summary>
        private void PopulateProfilesDictionaries(List<int> profileIdList)
        {
            var count = profileIdList.Count;
            int profileIdValue;
            if (count >= 1)
            {
                profileIdValue = profileIdList[0];
                profileAdmin1 = new Dictionary<string, string>();
                profileAdmin1 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill1 = new Dictionary<string, string>();
                profileTill1 = PopulateProfileDictionary("till", profileIdValue);
            }
            if (count >= 2)
            {
                profileIdValue = profileIdList[1];
                profileAdmin2 = new Dictionary<string, string>();
                profileAdmin2 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill2 = new Dictionary<string, string>();
                profileTill2 = PopulateProfileDictionary("till", profileIdValue);
            }
            if (count >= 3)
            {
                profileIdValue = profileIdList[2];
                profileAdmin3 = new Dictionary<string, string>();
                profileAdmin3 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill3 = new Dictionary<string, string>();
                profileTill3 = PopulateProfileDictionary("till", profileIdValue);
            }
            if (count >= 4)
            {
                profileIdValue = profileIdList[3];
                profileAdmin4 = new Dictionary<string, string>();
                profileAdmin4 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill4 = new Dictionary<string, string>();
                profileTill4 = PopulateProfileDictionary("till", profileIdValue);
            }
            if (count >= 5)
            {
                profileIdValue = profileIdList[4];
                profileAdmin5 = new Dictionary<string, string>();
                profileAdmin5 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill5 = new Dictionary<string, string>();
                profileTill5 = PopulateProfileDictionary("till", profileIdValue);
            }
            if (count >= 6)
            {
                profileIdValue = profileIdList[5];
                profileAdmin6 = new Dictionary<string, string>();
                profileAdmin6 = PopulateProfileDictionary("admin", profileIdValue);
                profileTill6 = new Dictionary<string, string>();
                profileTill6 = PopulateProfileDictionary("till", profileIdValue);
            }
        }

        /// <summary>
        /// Runs one query for the profile's admin or till permissions and maps functionName to the
        /// permission value as text. Any type other than "admin" reads till permissions. A function
        /// name that appears twice for one profile makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, string> PopulateProfileDictionary(string type, int profileId)
        {
            var permissionDic = new Dictionary<string, string>();

            if (type.Equals("admin"))
            {
                var adminPermissionQueryResult = Globals.SelectTable(CreateTransactionQueryForAdminPermissions(profileId));
                var len = adminPermissionQueryResult.RecordCount;
                for (var i = 0; i < len; i++)
                {
                    var adminPermissionRecord = adminPermissionQueryResult.GetRecord(i);
                    permissionDic.Add(adminPermissionRecord["functionName"].ToString(), adminPermissionRecord["permission"].ToString());
                }
            }
            else
            {
                var tillPermissionQueryResult = Globals.SelectTable(CreateTransactionQueryForTillPermissions(profileId));
                var len = tillPermissionQueryResult.RecordCount;
                for (var i = 0; i < len; i++)
                {
                    var tillPermissionRecord = tillPermissionQueryResult.GetRecord(i);
                    permissionDic.Add(tillPermissionRecord["functionName"].ToString(), tillPermissionRecord["permission"].ToString());
                }
            }
            return permissionDic;
        }

        /// <summary>
        /// Indexes a catalogue list by FunctionName; a repeated name makes Add throw, so each
        /// catalogue must hold unique names.
        /// </summary>
        private Dictionary<string, Permission> GetPermissionsList(List<Permission> permissions)
        {
            var permissionDictionary = new Dictionary<string, Permission>();
            foreach (var permission in permissions)
            {
                permissionDictionary.Add(permission.FunctionName, permission);
            }
            return permissionDictionary;
        }

        /// <summary>
        /// Maps a permission to report text. For allow/deny functions, only NoAccess reads as
        /// Denied and any other value reads as Allowed. Otherwise NoAccess is Denied, ReadOnly is
        /// Read only, and every other value falls through to Full access. All texts pass through
        /// TranslateReport.
        /// </summary>
        private string PermissionString(Permissions permission, bool boolean)
        {
            string valueToReturn;
            if (boolean)
            {
                if (permission == Permissions.NoAccess)
                {
                    valueToReturn = TranslateReport("Denied");
                }
                else
                {
                    valueToReturn = TranslateReport("Allowed");
                }
            }
            else
            {
                switch (permission)
                {
                    case Permissions.NoAccess:
                        valueToReturn = TranslateReport("Denied");
                        break;
                    case Permissions.ReadOnly:
                        valueToReturn = TranslateReport("Read only");
                        break;
                    default:
                        valueToReturn = TranslateReport("Full access");
                        break;
                }
            }
            return valueToReturn;
        }

        /// <summary>
        /// Same mapping for the integer permission column of detail rows, comparing against the
        /// enum values cast to int. An integer outside the named values therefore reads as Full
        /// access, or as Allowed for allow/deny functions.
        /// </summary>
        private string PermissionString(int permission, bool boolean)
        {
            string valueToReturn;
            if (boolean)
            {
                if (permission == (int)Permissions.NoAccess)
                {
                    valueToReturn = TranslateReport("Denied");
                }
                else
                {
                    valueToReturn = TranslateReport("Allowed");
                }
            }
            else
            {
                switch (permission)
                {
                    case (int)Permissions.NoAccess:
                        valueToReturn = TranslateReport("Denied");
                        break;
                    case (int)Permissions.ReadOnly:
                        valueToReturn = TranslateReport("Read only");
                        break;
                    default:
                        valueToReturn = TranslateReport("Full access");
                        break;
                }
            }
            return valueToReturn;
        }

        /// <summary>
        /// Runs on Load. It fills the list for Profiles mode, whose radio button starts checked,
        /// and builds the catalogue lookups that the operators report uses. It then hooks the list
        /// boxes to the Clear button's state and passes the page orientation and report language
        /// flags to RemoveUnusedControls.
        /// </summary>
        private void ProfilePermissionParameterForm_Load(object sender, EventArgs e)
        {
            PopulateFieldAndList();
            _adminPermissions = GetPermissionsList(QUAVORIX.Admin.Admin.AdminPermissionList);
            _tillPermissions = GetPermissionsList(QUAVORIX.Admin.Admin.TillPermissionList);
            BindDbCheckedListEvent();
            RemoveUnusedControls(BaseControls.GroupPageOrientation | BaseControls.ComboBoxReportLanguage);
        }
        #endregion

        #region Report Data Sets Fieldss

        /// <summary>
        /// Sets up the shared checked list for the current radio choice. In profile mode it lists
        /// profiles with descriptions in the report language and hides the operator-details
        /// checkbox; otherwise it lists operators and shows that checkbox. The new SQL replaces
        /// ListFillSql and the list is refilled, so the items follow the mode.
        /// </summary>
        private void PopulateFieldAndList()
        {
            string listField;

            if (ceProfiles.Checked)
            {
                _reportMode = ReportMode.Profiles;
                // Each item reads as the code cast to text, a space, then the description; for
                // example, code 12 with description Cashiers gives "12 Cashiers".
                listField = $@"SELECT pp.id,CAST(code AS VARCHAR(30))||' '||COALESCE(lol.description, pp.description) description FROM permission_profiles pp ";
                listField += $"LEFT JOIN lan_permission_profiles lol ON(lol.field_name = 'DESCRIPTION' AND lol.language_id = {Trl.LanguageCodeToHash(ReportLanguage)} AND lol.parent_id = pp.id) ";
                listField += $"ORDER BY pp.code";
                gcOperatorsProfiles.Text = Trl.T("Profiles");
                dbCheckOperatorDetails.Visible = false;
            }
            else
            {
                _reportMode = ReportMode.Operators;
                listField = $@"SELECT id,CAST(code AS VARCHAR(30))||' '||description FROM operators !!VisibilityChildFilter ORDER BY code";
                gcOperatorsProfiles.Text = Trl.T("Operators");
                dbCheckOperatorDetails.Visible = true;
            }

            clbOperatorsProfiles.ListFillSql = new[] { listField };
            clbOperatorsProfiles.FillListBox();
        }

        #endregion Report Data Sets Fieldss

        #region Check Buttons

        private void btnSelectAll_Click(object sender, System.EventArgs e)
        {
            clbOperatorsProfiles.SelectAll(true);
        }

        private void btnDeselectAll_Click(object sender, System.EventArgs e)
        {
            clbOperatorsProfiles.SelectAll(false);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Subscribes every checked list box on the form to search and check changes, so the Clear
        /// button tracks whether anything is typed or selected.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox item in this.CheckedListBoxes)
            {
                item.SearchTextChanged += this.SearchTextChanged;
                item.ItemCheck += this.ItemCheck;
            }
        }

        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            this.EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            this.EnableClearButton();
        }

        /// <summary>
        /// Empties every checked list box; this handler does not call EnableClearButton itself.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (DbCheckedListBox ctrl in CheckedListBoxes)
            {
                ctrl.Clear();
            }
        }

        /// <summary>
        /// Enables Clear when at least one list box has search text or a selected item. The loop
        /// stops at the first such box, and with no list boxes the button stays disabled.
        /// </summary>
        private void EnableClearButton()
        {
            var clear = false;

            foreach (DbCheckedListBox ctrl in this.CheckedListBoxes)
            {
                clear = !string.IsNullOrEmpty(ctrl.SearchText) || ctrl.GetSelectedItemsIDs().Count > 0;
                if (clear)
                {
                    break;
                }
            }

            this.btnClear.Enabled = clear;
        }
        #endregion

        #region Report Mode

        /// <summary>
        /// Both radio buttons are wired to this handler, so any mode switch runs
        /// PopulateFieldAndList again.
        /// </summary>
        private void ReportMode_Changed(object sender, EventArgs e)
        {
            PopulateFieldAndList();
        }

        /// <summary>
        /// Profiles matches a checked ceProfiles radio button; any other state of that button means
        /// Operators.
        /// </summary>
        private enum ReportMode
        {
            Profiles = 0,
            Operators = 1
        }

        #endregion

        #region IScheduledReport

        /// <summary>
        /// Each explicit interface member passes its call unchanged to the base form member of the
        /// same name.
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

        void IScheduledReport.Print(string printer)
        {
            base.Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            base.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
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
