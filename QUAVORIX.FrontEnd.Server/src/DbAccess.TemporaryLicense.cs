/*
 * Implements part of the server data-access class: a grace-period check for temporary licenses, a
 * check of a module-based license against what the database is configured with, helpers that copy
 * license assignments between license detail records, and functions that turn a visibility
 * criteria ID into lists of shop, type, owner, location and region IDs. Most public methods open
 * their own command for the given database alias and close it in a finally block. Failures are
 * logged and rethrown, except in the till-assignment copy helper, which logs and continues. The
 * shop visibility query is built from the type, owner, location and region lookups further down.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Utilities;
using QUAVORIX.DbUpdate.Shared;

using QUAVORIX.DbUpdate.Engine;



namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Turns a till-type setting into a parenthesised, comma-separated list of enum integers
        /// for use in SQL, or an empty string when no types apply. For example, the custom value
        /// "3;5" gives "(3,5)", and null or blank gives "".
        /// </summary>
        private string ParseTillTypes(string value)
        {
            DbTill.Types[] values;

            // Null is folded to "" so that the switch never sees null; the default branch then
            // treats it as blank.
            switch (value ?? "")
            {
                #region all predefined values
                case "standard":
                    values = new DbTill.Types[] {
                        DbTill.Types.TouchScreen,
                        DbTill.Types.EnhancedTouch
                    };
                    break;
                case "standardPocket":
                    values = new DbTill.Types[] {
                        DbTill.Types.TouchScreen,
						DbTill.Types.EnhancedTouch,
						DbTill.Types.PocketPC,
                        DbTill.Types.EnhancedPocketPC
					};
                    break;
                case "all":
                    values = new DbTill.Types[] {
						DbTill.Types.TouchScreen,
						DbTill.Types.EnhancedTouch,
						DbTill.Types.PocketPC,
						DbTill.Types.EnhancedPocketPC,
						DbTill.Types.Monitor
					};
                    break;
                case "allExtended":
                    values = new DbTill.Types[] {
						DbTill.Types.TouchScreen,
						DbTill.Types.EnhancedTouch,
						DbTill.Types.PocketPC,
						DbTill.Types.EnhancedPocketPC,
						DbTill.Types.Monitor
					};

                    break;
                #endregion predefined values

                // Anything that is not a named preset is read as a custom list of numeric type
                // codes.
                default:
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        values = new DbTill.Types[0];
                        break;
                    }
                    //Here we have a custom configuration
                    var tmpValues = new List<DbTill.Types>();
                    // Commas and semicolons both work as separators, and empty pieces such as
                    // those from "3,,5" are dropped.
                    var customValues = value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var customValue in customValues)
                    {
                        int nr = SafeConvert.ToInt32(customValue);
                        // Only entries that convert to a positive number are kept, so "0", "-2"
                        // and text that does not convert to a positive value are skipped.
                        if (nr > 0)
                        {
                            tmpValues.Add((DbTill.Types)nr);
                        }
                    }
                    values = tmpValues.ToArray();
                    break;
            }
            StringBuilder sb;

            // A custom list in which no entry survives ends up here and yields "", the same as a
            // blank setting.
            if (values == null || values.Length == 0)
            {
                sb = new StringBuilder("");
            }
            else
            {
                sb = new StringBuilder("(");
                foreach (var val in values)
                {
                    sb.Append(((int)val).ToString() + ",");
                }
                // Removes the trailing comma left by the loop before the closing parenthesis is
                // added.
                sb.Length--;
                sb.Append(")");
            }
            return sb.ToString();
        }


        #region ===== TEMPORARY LICENSE MANAGEMENT

        
        /// <summary>
        /// Decides whether the application may run under the temporary grace period, using the
        /// single ad_tmp_license46 row with id 0. The current database time is the clock, and a
        /// check code guards the row against edits. licenseDays reports the days left and starts at
        /// 10.
        /// </summary>
        public bool CheckTemporaryLicense(string dbAlias, bool currentLicenseValid, string codeB, out int licenseDays)
        {
            GenericDbCommand cmd =  null;
            try
            {   cmd = CreateCommand(dbAlias);
                // Server time is used rather than the local clock, so that every timestamp stored
                // in or compared against the license row comes from one source.
                cmd.CommandText = "SELECT GETDATE() currdate FROM DUAL";
                DateTime serverDate = (DateTime)cmd.ExecuteScalar();
                LicenseManager.TemporaryLicenseInfoData tempLicenseData = new LicenseManager.TemporaryLicenseInfoData();

                licenseDays = 10;
                cmd.CommandText = "SELECT COUNT(*) c FROM shops";
                // A database with no shops counts as new and is treated the same as one with a
                // valid license.
                bool isDbEmpty = (SafeConvert.ToInt32(cmd.ExecuteScalar()) == 0 ? true : false);
                // While licensed, or on an empty database, the row is only created or refreshed as
                // valid. The countdown never starts on this branch.
                if (currentLicenseValid || isDbEmpty)
                {
                    DbTmpLicense tmpLic = cmd.SelectRecord<DbTmpLicense>("SELECT * FROM ad_tmp_license46 WHERE id = 0");
                    // When no row exists yet, a valid row is created with a check code computed
                    // from codeB, the server date and the valid flag. It is written in its own
                    // transaction.
                    if (tmpLic == null)
                    {
                        tmpLic = new DbTmpLicense();
                        tmpLic.ID = 0;
                        tmpLic.CodeB = codeB;
                        tmpLic.IsValid = true;
                        tmpLic.Timestamp = serverDate;
                        tempLicenseData.CodeB = codeB;
                        tempLicenseData.ValidityDate = serverDate;
                        tempLicenseData.LicenseValid = true;
                        tmpLic.CheckCode = LicenseManager.GetTemporaryLicenseCode(tempLicenseData);
                        cmd.Transaction = cmd.Connection.BeginTransaction();
                        cmd.InsertRecord(tmpLic, false, false);
                        cmd.Transaction.Commit();
                        return true;
                    }
                    else if (tmpLic.IsValid)
                        return true;

                    // The row exists but is marked invalid, which means an earlier grace period
                    // had started. Because a valid license is present again, the row is reset to
                    // valid with a fresh date and check code.
                    tmpLic.CodeB = codeB;
                    tmpLic.IsValid = true;
                    tmpLic.Timestamp = serverDate;
                    tempLicenseData.CodeB = codeB;
                    tempLicenseData.ValidityDate = serverDate;
                    tempLicenseData.LicenseValid = true;
                    tmpLic.CheckCode = LicenseManager.GetTemporaryLicenseCode(tempLicenseData);
                    // The update goes through UpdateRecord with the alias rather than through cmd,
                    // so it does not use cmd's connection.
                    UpdateRecord(dbAlias, tmpLic, false);
                    return true;
                }
                else
                {
                    // Without a valid license, an existing row is required. If none exists, no
                    // grace period is granted.
                    DbTmpLicense tmpLic = cmd.SelectRecord<DbTmpLicense>("SELECT * FROM ad_tmp_license46 WHERE id=0");
                    if (tmpLic == null)
                        return false;
                    bool invalidRecord;
                    // A row written for a different codeB, or one whose stored flag, date and
                    // check code fail verification, is treated as invalid.
                    if (codeB != tmpLic.CodeB)
                    {
                        invalidRecord = true;
                    }
                    else
                    {
                        tempLicenseData.CodeB = codeB;
                        tempLicenseData.ValidityDate = tmpLic.Timestamp;
                        tempLicenseData.LicenseValid = tmpLic.IsValid;
                        tempLicenseData.CheckCode = tmpLic.CheckCode;
                        invalidRecord = !LicenseManager.CheckTemporaryLicenseRecord(tempLicenseData);
                    }
                    if (invalidRecord)
                    {
                        tmpLic = new DbTmpLicense();
                        tmpLic.ID = 0;
                        // The invalid row is deleted by key. Only the ID of 0 is needed for that,
                        // and the next call without a license then finds no row and returns false.
                        DeleteRecord(dbAlias, tmpLic);
                        return false;
                    }
                    // The first check without a license marks the row invalid and stamps it with
                    // the server date. That starts a 10-day countdown and grants the full 10 days.
                    if (tmpLic.IsValid)
                    {
                        tmpLic.IsValid = false;
                        tmpLic.Timestamp = serverDate;
                        tempLicenseData.CodeB = codeB;
                        tempLicenseData.ValidityDate = serverDate;
                        tempLicenseData.LicenseValid = false;
                        tmpLic.CheckCode = LicenseManager.GetTemporaryLicenseCode(tempLicenseData);
                        UpdateRecord(dbAlias, tmpLic, false);
                        licenseDays = 10;
                        return true;
                    }
                    else
                    {
                        // Counts whole days between the stamp and now, ignoring direction. For
                        // example, a stamp 3 days and 5 hours old gives diff 3 and licenseDays 7,
                        // and 10 or more days returns false.
                        TimeSpan dateDiff = tmpLic.Timestamp - serverDate;
                        int diff = Math.Abs(dateDiff.Days);
                        if (diff >= 10)
                            return false;
                        licenseDays = (10 - diff);
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.Trc("Unable to prepare temporary license");
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion ===== TEMPORARY LICENSE MANAGEMENT

        /// <summary>
        /// Validates the module license stored in ad_zmenu_license and ad_zmenu_modules, and
        /// returns the first failing check as a result code. The order is: missing data, code B,
        /// codes A and C, expiry, main module, country limits, features in use, and then till and
        /// shop counts against what the modules allow. licenseData is filled as it goes, so the
        /// caller can inspect it on failure as well.
        /// </summary>
        public LicenseManager.CheckZMenuLicenseResult CheckZMenuLicense(string dbAlias, bool isItalianDB, out LicenseManager.ZMenuLicenseData licenseData)
        {
            licenseData = new LicenseManager.ZMenuLicenseData();
            Trace.Trc("CheckZMenuLicense. Alias={0}", dbAlias);
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = "SELECT * FROM ad_zmenu_license WHERE id = 0";
                DataTable tbl = cmd.ExecuteDataTable();
                // Both the license row with id 0 and at least one module row must exist. Otherwise
                // the license counts as missing.
                if (tbl == null || tbl.Rows.Count == 0)
                    return LicenseManager.CheckZMenuLicenseResult.MissingLicense;
                DataRow dr = tbl.Rows[0];

                licenseData.CustomerName = dr["customer_name"].ToString();
                licenseData.CustomerReference = dr["customer_reference"].ToString();
                licenseData.ExpirationDate = SafeConvert.ToDate(dr["expiration_date"]);
                licenseData.CodeA = dr["code_a"].ToString();
                licenseData.CodeB = dr["code_b"].ToString();
                licenseData.CodeC = dr["code_c"].ToString();
                cmd.CommandText = "SELECT * FROM ad_zmenu_modules";
                tbl = cmd.ExecuteDataTable();
                if (tbl == null || tbl.Rows.Count == 0)
                    return LicenseManager.CheckZMenuLicenseResult.MissingLicense;
                // One entry per module row, filled in the order the rows come back.
                licenseData.Modules = new LicenseManager.ZMenuLicenseModuleData[tbl.Rows.Count];
                int i = 0;
                foreach (DataRow dr1 in tbl.Rows)
                {
                    licenseData.Modules[i].ModuleID = dr1["module_id"].ToString();
                    licenseData.Modules[i].ModuleQuantity = SafeConvert.ToInt32(dr1["module_qty"]);
                    i++;
                }
                // The stored code B must match the one this database reports now. A license copied
                // from another installation fails here.
                if (GetCurrentCodeB(dbAlias) != licenseData.CodeB)
                {
                    return LicenseManager.CheckZMenuLicenseResult.InvalidCodeB;
                }
                var verifyLicenseResult = ZMenuLicenseVerificator.VerifyZMenuLicense(licenseData);
                switch (verifyLicenseResult)
                {
                    case ZMenuLicenseVerificator.VerifyZMenuLicenseResult.InvalidCodeA:
                        return LicenseManager.CheckZMenuLicenseResult.InvalidCodeA;
                    case ZMenuLicenseVerificator.VerifyZMenuLicenseResult.InvalidCodeC:
                        return LicenseManager.CheckZMenuLicenseResult.InvalidCodeC;
                }
                // The comparison is by date only, so a license that expires today is still
                // accepted.
                if (licenseData.ExpirationDate.Date < DateTime.Today)
                    return LicenseManager.CheckZMenuLicenseResult.ExpiredLicense;

                // MainModule is never assigned in this method, yet it must be non-empty after the
                // data above has been loaded and verified.
                if (string.IsNullOrEmpty(licenseData.MainModule))
                    return LicenseManager.CheckZMenuLicenseResult.LicenseDataError;

                // For non-Italian databases only the ZMENUT1 main module is accepted, and any
                // ZMENUCAG module with a positive quantity is rejected. Module IDs are compared in
                // upper case, whereas MainModule is compared exactly as stored.
                if (!isItalianDB)
                {
                    if (licenseData.MainModule != "ZMENUT1")
                    {
                        return LicenseManager.CheckZMenuLicenseResult.MainModuleNotValidForCountry;
                    }

                    foreach (var module in licenseData.Modules)
                    {
                        if ((module.ModuleID.ToUpper() == "ZMENUCAG") && (module.ModuleQuantity > 0))
                        {
                            return LicenseManager.CheckZMenuLicenseResult.AdditionalTillsNotAllowedForCountry;
                        }
                    }
                }


                // ZMENUBAR and ZRETAILT1 do not cover tables, and ZRETAILT1 also excludes valid
                // customers. Promotions are rejected under every main module.
                if (licenseData.MainModule == "ZMENUBAR" || licenseData.MainModule == "ZRETAILT1")
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM restaurant_tables";
                    if (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0)
                        return LicenseManager.CheckZMenuLicenseResult.UnlicensedTables;
                }
                if (licenseData.MainModule == "ZRETAILT1")
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM customers WHERE is_valid = 1";
                    if (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0)
                        return LicenseManager.CheckZMenuLicenseResult.UnlicensedCustomers;
                }
                cmd.CommandText = "SELECT COUNT(*) FROM promotions WHERE is_valid = 1";
                if (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0)
                    return LicenseManager.CheckZMenuLicenseResult.UnlicensedPromotions;

                // Any till whose type is not one of those counted below makes the client count
                // invalid straight away.
                cmd.CommandText = "SELECT COUNT(*) FROM tills WHERE till_type NOT IN (1, 7, 4, 9, 6)";
                if (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0)
                {
                    Trace.Trc("ZMENU license error, unsupported till types configured in the system");
                    return LicenseManager.CheckZMenuLicenseResult.InvalidClientNumber;
                }

                // These hold the allowances that come from the license. Options are flexible slots
                // that ZMENUT3 and ZMENUT5 grant, while the other main modules grant one fixed
                // till client. The shop allowance starts at 1.
                int midOptions = 0;
                int midTillClients = 0;
                int midFastRetail = 0;
                int midMonitors = 0;
                int midShops = 1;
                switch (licenseData.MainModule)
                {
                    case "ZMENUT3":
                        midOptions = 3;
                        break;
                    case "ZMENUT5":
                        midOptions = 5;
                        break;
                    case "ZMENUT1":                                     //the base module always contains 1 till and 1 shop
                    case "ZMENUBAR":
                    case "ZRETAILT1":
                        midTillClients = 1;
                        break;
                }
                // Quantities from ZMENUCAG, ZMENUPAG and ZMENUMON add to their allowances.
                // ZMENUSHOP replaces the shop allowance, so if it appears twice the last row wins.
                foreach (var module in licenseData.Modules)
                {
                    switch (module.ModuleID.ToUpper())
                    {
                        case "ZMENUCAG":
                            midTillClients += module.ModuleQuantity;
                            break;
                        case "ZMENUPAG":
                            midFastRetail += module.ModuleQuantity;
                            break;
                        case "ZMENUMON":
                            midMonitors += module.ModuleQuantity;
                            break;
                        case "ZMENUSHOP":
                            midShops = module.ModuleQuantity;
                            break;
                    }
                }

                int countTillClients = 0;
                int countFastRetail = 0;
                int countMonitors = 0;
                cmd.CommandText = "SELECT COUNT(*) FROM tills WHERE till_type IN (1, 7)";
                countTillClients = SafeConvert.ToInt32(cmd.ExecuteScalar());
                cmd.CommandText = "SELECT COUNT(*) FROM tills WHERE till_type IN (4, 9)";
                countFastRetail = SafeConvert.ToInt32(cmd.ExecuteScalar());
                cmd.CommandText = "SELECT COUNT(*) FROM tills WHERE till_type = 6";
                countMonitors = SafeConvert.ToInt32(cmd.ExecuteScalar());

                // Each allowance is subtracted from the matching configured count, and the counts
                // may go negative. The flexible options then absorb leftover till clients first
                // and fast-retail devices second, but never monitors. Example: ZMENUT3 with
                // ZMENUCAG 2, and 4 tills plus 2 handhelds configured. Tills become 4-2=2, the
                // options take both tills and then one handheld, so 1 handheld is left over and
                // the check fails.
                for (int j = 0; j < midTillClients; j++)
                    countTillClients--;
                for (int j = 0; j < midFastRetail; j++)
                    countFastRetail--;
                for (int j = 0; j < midMonitors; j++)
                    countMonitors--;
                for (int j = 0; j < midOptions; j++)
                    if (countTillClients > 0)
                        countTillClients--;
                    else if (countFastRetail > 0)
                        countFastRetail--;

                // All three overflows are traced before returning, so the log shows every category
                // that was exceeded.
                bool licenseOk = true;
                if (countTillClients > 0)
                {
                    Trace.Trc("ZMENU license error, too many tills configured in the system");
                    licenseOk = false;
                }
                if (countFastRetail > 0)
                {
                    Trace.Trc("ZMENU license error, too many handhelds configured in the system");
                    licenseOk = false;
                }
                if (countMonitors > 0)
                {
                    Trace.Trc("ZMENU license error, too many monitors configured in the system");
                    licenseOk = false;
                }
                if (!licenseOk)
                {
                    return LicenseManager.CheckZMenuLicenseResult.InvalidClientNumber;
                }

                cmd.CommandText = "SELECT COUNT(*) FROM shops";
                int nrShopsCfg = SafeConvert.ToInt32(cmd.ExecuteScalar());
                // The number of shops may equal the allowance but not exceed it. For example,
                // midShops 1 accepts one configured shop.
                if (nrShopsCfg > midShops)
                {
                    Trace.Trc("ZMENU license error, too many shops configured in the system");
                    return LicenseManager.CheckZMenuLicenseResult.InvalidShopNumber;
                }
                return LicenseManager.CheckZMenuLicenseResult.LicenseOK;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }

        }





        /// <summary>
        /// Resolves the license ID and owner for the command's database alias. Both values are
        /// empty strings when no license info is found.
        /// </summary>
        private void GetLicenseIDName(GenericDbCommand cmd, out string licenseID, out string licenseName)
        {
            LicenseInfo licenseInfo = GetLicenseInfo2(cmd.Connection.DbAlias);

            licenseID = licenseInfo != null ? licenseInfo.LicenseID : "";
            licenseName = licenseInfo != null ? licenseInfo.LicenseOwner : "";

        }

        /// <summary>
        /// Brings each license detail row in tblModules in line with the current license. The row's
        /// module ID is appended to the caller's updatedModules list, and both counters are set to
        /// the module's licensed quantity. The row is active only when that quantity is positive,
        /// so a quantity of 0 writes 0, 0 and inactive.
        /// </summary>
        private void UpdateLicenseDetails(string dbAlias, List<string> updatedModules, DataTable tblModules)
        {
            LicenseInfo li = GetLicenseInfo2(dbAlias);
            foreach (DataRow dr in tblModules.Rows)
            {
                string id = SafeConvert.ToString(dr["module_id"]);
                updatedModules.Add(id);
                int qty = li.GetQuantityPerModule(id);
                string sql =
                    string.Format(@"UPDATE {0}
                                        SET extra_number = {1}, num_tills = {2}, global_active = {3}
                                      WHERE id = {4}", licenseDetails46, qty, qty, qty > 0 ? 1 : 0, dr["ID"]);
                ExecuteNonQuery(dbAlias, sql);
            }
        }


        /// <summary>
        /// Gives the parent detail record a copy of every shop assignment held by any detail record
        /// of childModuleID, with each copy under a new sequence ID. Note the argument order is the
        /// reverse of the till variant below.
        /// </summary>
        private void InsertAdLicenseDetShopForModuleId(string dbAlias, int parentRecordID, string childModuleID)
        {
            string strSelectShops =
                "SELECT alds.shop_id\r\n" +
                "                                 FROM ad_license_det_shops46 alds JOIN ad_license_details46 ald ON alds.license_detail_id = ald.id\r\n" +
                "                                WHERE ald.module_id=" + SqlHelper.Quote(childModuleID);

            DataTable tblChildShops = ExecuteDataTable(dbAlias, strSelectShops);
            foreach (DataRow drChildShop in tblChildShops.Rows)
            {
                int recID = GetNextVal(dbAlias, "AD_LICENSE_DET_SHOPS46");
                string sqlInsert =
                    "INSERT INTO ad_license_det_shops46 (id, license_detail_id, shop_id) " +
                    string.Format("     VALUES ({0}, {1}, {2})", recID, parentRecordID, drChildShop["shop_id"]);
                ExecuteNonQuery(dbAlias, sqlInsert);
            }
        }

        /// <summary>
        /// The till counterpart of the shop copy above, with the arguments ordered child first and
        /// parent second. Errors are logged and swallowed, so a failure part way through leaves the
        /// rows inserted so far and the caller carries on.
        /// </summary>
        private void InsertAdLicenseDetTillForModuleId(string dbAlias, string childModuleID, int parentRecordID)
        {
            try
            {
                string strSelect =
                    "SELECT aldt.till_id\r\n" +
                    "                                                  FROM ad_license_det_tills46 aldt JOIN ad_license_details46 ald ON aldt.license_detail_id = ald.id\r\n" +
                    "                                                 WHERE ald.module_id=" + SqlHelper.Quote(childModuleID);

                DataTable tblChildModules = ExecuteDataTable(dbAlias, strSelect);
                foreach (DataRow drChildModule in tblChildModules.Rows)
                {
                    // A till already linked to the parent is skipped, so repeated calls, or a till
                    // reached through several child records, add only one row.
                    string check = string.Format(      //#54580 fix
                        "SELECT COUNT(*) FROM {0} WHERE license_detail_id={1} AND till_id={2}",
                            licenseDetTills46, parentRecordID, drChildModule["till_id"]);
                    if (SafeConvert.ToInt32(ExecuteScalar(dbAlias, check)) == 0)
                    {
                        int nextVal = GetNextVal(dbAlias, "AD_LICENSE_DET_TILLS46");
                        string strInsert =
                            "INSERT INTO ad_license_det_tills46 (id, license_detail_id, till_id)" +
                            string.Format(" VALUES ({0}, {1}, {2})", nextVal, parentRecordID, drChildModule["till_id"]);
                        ExecuteNonQuery(dbAlias, strInsert);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Parses the license's list of available modules as XML. Any exception during loading,
        /// such as malformed or missing XML, returns null, so callers must check for null.
        /// </summary>
        private static System.Xml.XmlDocument LoadAvailableModuleLicenseXML(LicenseData license)
        {
            System.Xml.XmlDocument modulesLicenseXML = new System.Xml.XmlDocument();
            // With no resolver, external references such as DTDs or entities in the license XML
            // are not fetched while it is parsed.
            modulesLicenseXML.XmlResolver = null;
            try
            {
                modulesLicenseXML.LoadXml(license.AvailableLicenseModulesXml);
            }
            catch
            {
                modulesLicenseXML = null;
            }


            return modulesLicenseXML;
        }

        #region ===== MACRO FUNCTIONS
        /// <summary>
        /// Resolves the visible shops for a criteria ID and passes them to SqlHelper.GetFilterList
        /// with the column name SHOPS.ID.
        /// </summary>
        public string GetShopIDMacroFromVisibility(string dbAlias, string visibilityId)
        {
            return SqlHelper.GetFilterList(GetShopIDsVisibility(dbAlias, visibilityId), "SHOPS.ID");
        }

        /// <summary>
        /// Combines the type, owner, location and region criteria into one shop query. Regions
        /// restrict shops only through the locations derived from them in locationsByRegions.
        /// </summary>
        public StringCollection GetShopIDsVisibility(string dbAlias, string visibilityId)
        {
            StringCollection shopCol = new StringCollection();
            //Generate WHERE clause from selections in backoffice
            StringCollection typesCol = GetShopTypesVisibility(dbAlias, visibilityId);
            StringCollection locationsCol = GetLocationsVisibility(dbAlias, visibilityId);
            StringCollection ownersCol = GetShopOwnersVisibility(dbAlias, visibilityId);
            StringCollection regionsCol = GetRegionsVisibility(dbAlias, visibilityId);


            StringCollection locationsByRegions = new StringCollection();
            AddRegionsDerivedLocations(dbAlias, locationsCol, locationsByRegions, regionsCol);


            StringBuilder sbSql = new StringBuilder();
            // DISTINCT is needed because the joins to types and owners can return a shop once per
            // type or owner. WHERE 1=1 gives the appended filter fragments a WHERE clause to
            // extend.
            sbSql.Append("SELECT DISTINCT s.id shopid FROM shops s LEFT JOIN shops_shop_types t ON t.shop_id = s.id LEFT JOIN shops_shop_owners o ON o.shop_id = s.id WHERE 1=1 ");
            sbSql.Append(SqlHelper.GetIdListSqlFilter("LOCATION_ID", locationsCol, locationsByRegions));
            sbSql.Append(SqlHelper.GetIdListSqlFilter("T.SHOP_TYPE_ID", typesCol));
            sbSql.Append(SqlHelper.GetIdListSqlFilter("O.SHOP_OWNER_ID", ownersCol));
            DataTable dt = ExecuteDataTable(dbAlias, sbSql.ToString());
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // DataTable column lookup falls back to a case-insensitive match, so "SHOPID"
                // finds the lower-case alias shopid.
                shopCol.Add(dt.Rows[i]["SHOPID"].ToString());
            }
            return shopCol;
        }

        /// <summary>
        /// A null or empty criteria ID returns an empty collection without querying.
        /// </summary>
        public StringCollection GetShopTypesVisibility(string dbAlias, string visibilityId)
        {
            StringCollection col = new StringCollection();
            if (!string.IsNullOrEmpty(visibilityId))
            {
                DataTable dt = ExecuteDataTable(dbAlias, "SELECT shop_type_id FROM shop_type_criteria WHERE visibility_criteria_id = " + SqlHelper.Quote(visibilityId));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    col.Add(dt.Rows[i]["shop_type_id"].ToString());
                }
            }
            return col;
        }

        /// <summary>
        /// Accepts several criteria IDs at once. A null or empty sequence joins to blank and skips
        /// the query, and otherwise each ID is quoted on its own inside IN (...).
        /// </summary>
        private StringCollection GetShopTypesVisibility(string dbAlias, IEnumerable<string> visibilityIds)
        {
            StringCollection col = new StringCollection();
            var idsListString = string.Join(", ", visibilityIds ?? new string[] { });
            if (!string.IsNullOrWhiteSpace(idsListString))
            {
                DataTable dt = ExecuteDataTable(dbAlias, "SELECT shop_type_id FROM shop_type_criteria WHERE visibility_criteria_id IN (" + string.Join(", ", visibilityIds.Select(id => SqlHelper.Quote(id))) + ")");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    col.Add(dt.Rows[i]["shop_type_id"].ToString());
                }
            }
            return col;
        }

        public StringCollection GetLocationsVisibility(string dbAlias, string visibilityId)
        {
            return GetLocationsVisibility(dbAlias, visibilityId, null);
        }

        private StringCollection GetLocationsVisibility(string dbAlias, IEnumerable<string> visibilityIds)
        {
            return GetLocationsVisibility(dbAlias, visibilityIds, null);
        }

        /// <summary>
        /// Collects the location IDs named by the criteria and, when regionsList is given, narrows
        /// them to those regions. Both public wrappers pass null, so the region step runs only for
        /// internal callers that supply a list.
        /// </summary>
        private StringCollection GetLocationsVisibility(string dbAlias, string visibilityId, StringCollection regionsList)
        {
            GenericDbCommand cmd = null;
            try
            {
                StringCollection col = new StringCollection();
                if (!string.IsNullOrEmpty(visibilityId))
                {
                    cmd = CreateCommand(dbAlias);
                    cmd.CommandText = "SELECT location_id FROM location_criteria WHERE visibility_criteria_id = " + SqlHelper.Quote(visibilityId);
                    DataTable dt = cmd.ExecuteDataTable();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        col.Add(dt.Rows[i]["LOCATION_ID"].ToString());
                    }

                    if (regionsList != null && regionsList.Count > 0)
                    {
                        // An empty location list is taken to mean all locations. In that case
                        // every location is read, and those in the listed regions are added rather
                        // than filtered out.
                        bool usedAll = (col.Count == 0);

                        StringBuilder sb = new StringBuilder();
                        sb.Append("SELECT id, region_id FROM locations WHERE 1=1 ");
                        if (!usedAll)
                        {
                            sb.Append(SqlHelper.GetIdListSqlFilter("ID", col));
                        }
                        SqlParser sql = new SqlParser(sb.ToString());
                        cmd.CommandText = sql.ToString();
                        DataTable tblLocations = cmd.ExecuteDataTable();
                        for (int i = 0; i < tblLocations.Rows.Count; i++)
                        {
                            // Example: explicit locations {5, 8}, where 5 is in region 2 and 8 in
                            // region 3. With regionsList {2}, 8 is removed and {5} is left. In the
                            // usedAll case, only locations in region 2 would be added.
                            if (!regionsList.Contains(tblLocations.Rows[i]["REGION_ID"].ToString()))
                            {
                                col.Remove(tblLocations.Rows[i]["ID"].ToString());
                            }
                            else if (usedAll)
                            {
                                col.Add(tblLocations.Rows[i]["ID"].ToString());
                            }
                        }

                        // A placeholder keeps the result from being empty, because an empty list
                        // means no location restriction under this method's own convention.
                        if (col.Count == 0)
                        {
                            col.Add("-1");
                        }

                    }

                }
                return col;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// The multi-ID form of the method above, with the same region narrowing and the same
        /// placeholder. A null or empty sequence returns an empty collection without opening a
        /// command.
        /// </summary>
        private StringCollection GetLocationsVisibility(string dbAlias, IEnumerable<string> visibilityIds, StringCollection regionsList)
        {
            GenericDbCommand cmd = null;
            try
            {
                StringCollection col = new StringCollection();
                var idsListString = string.Join(", ", visibilityIds ?? new string[] { });
                if (!string.IsNullOrWhiteSpace(idsListString))
                {
                    cmd = CreateCommand(dbAlias);
                    cmd.CommandText = "SELECT location_id FROM location_criteria WHERE visibility_criteria_id IN (" + string.Join(", ", visibilityIds.Select(id => SqlHelper.Quote(id))) + ")";
                    DataTable dt = cmd.ExecuteDataTable();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        col.Add(dt.Rows[i]["LOCATION_ID"].ToString());
                    }

                    if (regionsList != null && regionsList.Count > 0)
                    {
                        bool usedAll = (col.Count == 0);

                        StringBuilder sb = new StringBuilder();
                        sb.Append("SELECT id, region_id FROM locations WHERE 1=1 ");
                        if (!usedAll)
                        {
                            sb.Append(SqlHelper.GetIdListSqlFilter("ID", col));
                        }
                        SqlParser sql = new SqlParser(sb.ToString());
                        cmd.CommandText = sql.ToString();
                        DataTable tblLocations = cmd.ExecuteDataTable();
                        for (int i = 0; i < tblLocations.Rows.Count; i++)
                        {
                            if (!regionsList.Contains(tblLocations.Rows[i]["REGION_ID"].ToString()))
                            {
                                col.Remove(tblLocations.Rows[i]["ID"].ToString());
                            }
                            else if (usedAll)
                            {
                                col.Add(tblLocations.Rows[i]["ID"].ToString());
                            }
                        }

                        if (col.Count == 0)
                        {
                            col.Add("-1");
                        }

                    }

                }
                return col;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// A null or empty criteria ID returns an empty collection without querying.
        /// </summary>
        public StringCollection GetShopOwnersVisibility(string dbAlias, string visibilityId)
        {
            StringCollection col = new StringCollection();
            if (!string.IsNullOrEmpty(visibilityId))
            {
                DataTable dt = ExecuteDataTable(dbAlias, "SELECT shop_owner_id FROM shop_owner_criteria WHERE visibility_criteria_id = " + SqlHelper.Quote(visibilityId));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    col.Add(dt.Rows[i]["shop_owner_id"].ToString());
                }
            }
            return col;
        }

        /// <summary>
        /// A null or empty sequence skips the query, and otherwise each ID is quoted separately
        /// inside IN (...).
        /// </summary>
        public StringCollection GetShopOwnersVisibility(string dbAlias, IEnumerable<string> visibilityIds)
        {
            StringCollection col = new StringCollection();
            var idsListString = string.Join(", ", visibilityIds ?? new string[] { });
            if (!string.IsNullOrWhiteSpace(idsListString))
            {
                DataTable dt = ExecuteDataTable(dbAlias, "SELECT shop_owner_id FROM shop_owner_criteria WHERE visibility_criteria_id IN (" + string.Join(", ", visibilityIds.Select(id => SqlHelper.Quote(id))) + ")");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    col.Add(dt.Rows[i]["shop_owner_id"].ToString());
                }
            }
            return col;
        }

        /// <summary>
        /// Returns the regions selected by the criteria as processed by AddRegion, which is given
        /// the full REGIONS table with each selected ID. The command is opened even when the ID is
        /// empty, and in that case the result is an empty collection.
        /// </summary>
        public StringCollection GetRegionsVisibility(string dbAlias, string visibilityId)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                StringCollection col = new StringCollection();
                if (!string.IsNullOrEmpty(visibilityId))
                {
                    cmd.CommandText = "SELECT REGION_ID FROM REGION_CRITERIA WHERE VISIBILITY_CRITERIA_ID = " + SqlHelper.Quote(visibilityId);
                    DataTable tblRegions0 = cmd.ExecuteDataTable();

                    cmd.CommandText = "SELECT * FROM REGIONS";
                    DataTable tblRegions = cmd.ExecuteDataTable();

                    // Every selected region goes through AddRegion against the same preloaded
                    // table, so REGIONS is read once per call rather than once per region.
                    for (int i = 0; i < tblRegions0.Rows.Count; i++)
                    {
                        AddRegion(col, tblRegions0.Rows[i]["REGION_ID"].ToString(), tblRegions);
                    }
                }
                return col;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// The multi-ID form of the region lookup. A null or empty sequence returns an empty
        /// collection, and otherwise all criteria IDs are matched in one IN query.
        /// </summary>
        private StringCollection GetRegionsVisibility(string dbAlias, IEnumerable<string> visibilityIds)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                StringCollection col = new StringCollection();
                var idsListString = string.Join(", ", visibilityIds ?? new string[] { });
                if (!string.IsNullOrWhiteSpace(idsListString))
                {
                    cmd.CommandText = "SELECT REGION_ID FROM REGION_CRITERIA WHERE VISIBILITY_CRITERIA_ID IN (" + string.Join(", ", visibilityIds.Select(id => SqlHelper.Quote(id))) + ")";
                    DataTable tblRegions0 = cmd.ExecuteDataTable();

                    cmd.CommandText = "SELECT * FROM REGIONS";
                    DataTable tblRegions = cmd.ExecuteDataTable();

                    for (int i = 0; i < tblRegions0.Rows.Count; i++)
                    {
                        AddRegion(col, tblRegions0.Rows[i]["REGION_ID"].ToString(), tblRegions);
                    }
                }
                return col;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }
        #endregion MACRO FUNCTIONS
    }
}
