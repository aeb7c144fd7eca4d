/*
 * Keeps the per-till rows of ad_license_det_tills46 in step with which tills run licensed plugins,
 * and refuses a change that would put more tills on a license module than its licensed count.
 * CheckLicensedPlugins works from one plugin set and the tills assigned to it.
 * CheckLicensedPluginsForTill works from a list of tills moving from one plugin set to another,
 * and only touches plugins whose enabled state differs between the two sets. Both load the whole
 * table, edit it in memory, and check counts against the LicenseInfo held in _licenseInfo. They
 * write the table back only when every check passes and checkOnly is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public static class PluginSetLicenseChecker
    {
        /// <summary>
        /// Filled on first use by the licenseInfo property and never reset, so module till lists
        /// edited by the check methods stay edited in memory for later calls.
        /// </summary>
        private static LicenseInfo _licenseInfo;

        /// <summary>
        /// Checks that the number of tills using the plugins in checkList don't exceed
        /// the limits set in the license details, updating ad_license_det_tills46.
        /// Use this method for operations that work on individual plugin sets.
        /// </summary>
        public static bool CheckLicensedPlugins(DbDataRecord pluginSet, List<LicensedPluginToCheck> checkList,
            bool checkOnly, out string errorMessage)
        {
            errorMessage = "";

            // The whole table is loaded so rows can be added and deleted in memory and written
            // back in one UpdateTable call at the end; rows are found by license_detail_id and
            // till_id, not by position.
            DbDataTable allLicenseDetailTills = Globals.SelectTable("SELECT * FROM ad_license_det_tills46 ORDER BY license_detail_id, till_id");

            // Get list of tills flagged for this plugin set
            string sql = "SELECT id FROM tills WHERE plugin_set_id = " + pluginSet.ID;
            // Only tills currently assigned to this plugin set are synced; rows for tills of other
            // sets are left untouched.
            var tillRows = Globals.SelectTable(sql);
            List<int> flaggedTills = new List<int>();
            foreach (DbDataRecord tillRow in tillRows)
            {
                flaggedTills.Add(SafeConvert.ToInt32(tillRow["ID"]));
            }

            // For each licensed plugin
            foreach (LicensedPluginToCheck plugin in checkList)
            {
                // Plugins whose module has no detail in the cached license are skipped, so they
                // get no rows and no count check.
                var pluginLicense = licenseInfo.ModuleDetailsPerModule(plugin.LicenseModuleName);
                if (pluginLicense == null)
                {
                    continue;
                }

                // For each individual flagged till
                foreach (int tillID in flaggedTills)
                {
                    // Check if plugin license already allows this till
                    int tillCount = pluginLicense.TillDetails.Where(x => x.TillID == tillID).Count();

                    // If plugin is enabled and license doesn't indicate the till yet,
                    // we add a row for this till in ad_license_det_tills
                    if (plugin.Enabled && tillCount == 0)
                    {
                        // A new row is queued in the table and the till is also added to
                        // pluginLicense.TillDetails, because the limit check below counts that
                        // list rather than the table.
                        DbDataRecord newRow = new DbDataRecord("ad_license_det_tills46");
                        newRow.ID = -1;
                        newRow["license_detail_id"] = pluginLicense.ID;
                        newRow["till_id"] = tillID;
                        allLicenseDetailTills.AddRecord(newRow);

                        pluginLicense.TillDetails.Add(new LicenseInfoModuleTill { ID = -1, LicenseDetailID = pluginLicense.ID, TillID = tillID });
                    }
                    // Otherwise, if plugin isn't set, but license indicates the till, we delete.
                    else if (!plugin.Enabled && tillCount > 0)
                    {
                        // Deletes the table row matching both license detail and till, then drops
                        // the till from the cached list so the count below falls by one.
                        allLicenseDetailTills.DeleteRecord(allLicenseDetailTills.GetRecords().First(x => (Convert.ToInt32(x["license_detail_id"]) == pluginLicense.ID) && (Convert.ToInt32(x["till_id"]) == tillID)));
                        pluginLicense.TillDetails.Remove(pluginLicense.TillDetails.First(x => x.TillID == tillID));
                    }
                }

                // Check if no. flagged is less than licensed
                if (pluginLicense.TillDetails.Count > pluginLicense.LicensedCount)
                {
                    // Example: with LicensedCount 3 and tills 1, 2 and 3 already listed, enabling
                    // the plugin for a set used by till 4 makes the count 4, which is above 3, so
                    // the method returns false here before anything is written.
                    errorMessage = Trl.T("The number of tills using the plugin \"{0}\" would be higher ({1}) than the number licensed ({2}). Operation aborted",
                        plugin.PluginDescription, pluginLicense.TillDetails.Count, pluginLicense.LicensedCount);
                    return false;
                }
            }

            // Reached only when every plugin passed; with checkOnly all edits and checks still
            // run, but the table is not written.
            if (allLicenseDetailTills != null && !checkOnly)
            {
                Globals.UpdateTable(allLicenseDetailTills);
            }
            return true;
        }

        /// <summary>
        /// Returns cached licenseInfo.
        /// </summary>
        private static LicenseInfo licenseInfo
        {
            get
            {
                // Fetched once from the front-end server for the current database alias; every
                // later call reuses the same object.
                if (_licenseInfo == null)
                {
                    _licenseInfo = Admin.FrontEndServer.GetLicenseInfo2(Globals.DbAlias);
                }
                return _licenseInfo;
            }
        }

        /// <summary>
        /// Counts the rows of the given table whose license_detail_id equals licenseDetailID; a
        /// table with no matching rows gives 0.
        /// </summary>
        private static int GetCurrentlyFlaggedTills(DbDataTable licenseDetailTills, int licenseDetailID)
        {
            int currentTillsCount = 0;
            foreach (DbDataRecord ldtRow in licenseDetailTills)
            {
                if (SafeConvert.ToInt32(ldtRow["license_detail_id"]) == licenseDetailID)
                {
                    currentTillsCount++;
                }
            }
            return currentTillsCount;
        }

        /// <summary>
        /// Checks the license effect of moving the tills in tillIDs from oldPluginSetID to
        /// newPluginSetID. It adds till rows for plugins that become enabled and deletes them for
        /// plugins that stop being enabled. It returns true early when the new set ID is not
        /// positive or no licensed plugin changes state, and returns false with errorMessage set
        /// when a module would exceed its licensed count.
        /// </summary>
        internal static bool CheckLicensedPluginsForTill(List<int> tillIDs, 
            int oldPluginSetID, int newPluginSetID, bool checkOnly, out string errorMessage)
        {

            errorMessage = "";
            if (newPluginSetID <= 0)
            {
                // Tills aren't flagged at all, no need to check nor count.
                return true;
            }
            List<LicensedPluginToCheck> oldPluginList = new List<LicensedPluginToCheck>();
            List<LicensedPluginToCheck> newPluginList = new List<LicensedPluginToCheck>();

            var oldPluginSetRows = Globals.SelectTable(
                "SELECT * FROM pluginset_plugins WHERE plugin_set_id = " + oldPluginSetID);
            var newPluginSetRows = Globals.SelectTable(
                "SELECT * FROM pluginset_plugins WHERE plugin_set_id = " + newPluginSetID);

            foreach (DbDataRecord pluginRow in oldPluginSetRows)
            {
                string pluginName = (string)pluginRow["plugin_name"];
                string pluginDescription = (string)pluginRow["plugin_description"];
                bool enabled = SafeConvert.ToBoolean(pluginRow["enabled"]);
                // Only plugins listed in Admin.DeactivablePluginsList with a non-empty licensed
                // module name are compared; other plugins are never counted.
                if (Admin.DeactivablePluginsList.ContainsKey(pluginName))
                {
                    if (!string.IsNullOrEmpty(Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName))
                    {
                        oldPluginList.Add(new LicensedPluginToCheck() { PluginName = pluginName, 
                            PluginDescription = pluginDescription, LicenseModuleName = Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName, Enabled = enabled });
                    }
                }
            }
            foreach (DbDataRecord pluginRow in newPluginSetRows)
            {
                string pluginName = (string)pluginRow["plugin_name"];
                string pluginDescription = (string)pluginRow["plugin_description"];
                bool enabled = SafeConvert.ToBoolean(pluginRow["enabled"]);
                if (Admin.DeactivablePluginsList.ContainsKey(pluginName))
                {
                    if (!string.IsNullOrEmpty(Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName))
                    {
                        newPluginList.Add(new LicensedPluginToCheck() { PluginName = pluginName, 
                            PluginDescription = pluginDescription, LicenseModuleName = Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName, Enabled = enabled });
                    }
                }
            }

            // Go through old plugin list and for each plugin
            // set differently in new list, check to see whether how large
            // a difference this means.
            Dictionary<string,LicensedPluginToCheck> reducedUsage = new Dictionary<string, LicensedPluginToCheck>();
            // By the end, reducedUsage holds plugins enabled in the new set but not in the old
            // one, and increasedUsage holds plugins enabled in the old set but not in the new one;
            // the loops below add till rows for the first and delete them for the second.
            Dictionary<string, LicensedPluginToCheck> increasedUsage = new Dictionary<string, LicensedPluginToCheck>();
            // Example: the old set has A enabled and B disabled, and the new set has A disabled
            // and B enabled. This pass puts A in increasedUsage and B in reducedUsage, and the
            // pass over the new list then finds both keys already present. A plugin missing from
            // the other list counts as disabled there.
            foreach (LicensedPluginToCheck oldPlugin in oldPluginList)
            {
                if (!oldPlugin.Enabled && IsLicensedPluginFlaggedInList(oldPlugin, newPluginList))
                {
                    if (!reducedUsage.ContainsKey(oldPlugin.PluginName))
                    {
                        reducedUsage.Add(oldPlugin.PluginName, oldPlugin);
                    }
                }
                else if (oldPlugin.Enabled && !IsLicensedPluginFlaggedInList(oldPlugin, newPluginList) && !reducedUsage.ContainsKey(oldPlugin.PluginName))
                {
                    increasedUsage.Add(oldPlugin.PluginName, oldPlugin);
                }
            }
            // This pass catches plugins present only in the new list; the ContainsKey guards stop
            // a plugin already classified by the first pass from being added twice.
            foreach (LicensedPluginToCheck newPlugin in newPluginList)
            {
                // Deactivated in the new set and active in the old one
                if (!newPlugin.Enabled && IsLicensedPluginFlaggedInList(newPlugin, oldPluginList))
                {
                    if (!increasedUsage.ContainsKey(newPlugin.PluginName))
                    {
                        increasedUsage.Add(newPlugin.PluginName, newPlugin);
                    }
                }
                // Activated in the new set only
                else if (newPlugin.Enabled && !IsLicensedPluginFlaggedInList(newPlugin, oldPluginList) 
                    && !reducedUsage.ContainsKey(newPlugin.PluginName))
                {
                    reducedUsage.Add(newPlugin.PluginName, newPlugin);
                }
            }

            // Plugins enabled in both sets, or in neither, cause no change, so the table is not
            // even loaded.
            if (reducedUsage.Count == 0 && increasedUsage.Count == 0)
            {
                return true;
            }

            DbDataTable allLicenseDetailTills = Globals.SelectTable(
                "SELECT * FROM ad_license_det_tills46 ORDER BY license_detail_id, till_id");

            foreach (string pluginName in reducedUsage.Keys)
            {
                LicensedPluginToCheck plugin = reducedUsage[pluginName];
                var pluginLicense = licenseInfo.ModuleDetailsPerModule(plugin.LicenseModuleName);
                if (pluginLicense == null)
                {
                    continue;
                }

                // Each moving till is added to the module's cached TillDetails only if missing, so
                // a till already listed is not counted twice.
                foreach (int tillID in tillIDs)
                {
                    // Check if plugin license already allows this till
                    int tillCount = pluginLicense.TillDetails.Where(x => x.TillID == tillID).Count();

                    // License doesn't indicate the till yet,
                    // we add a row for this till in ad_license_det_tills
                    if (tillCount == 0)
                    {
                        DbDataRecord newRow = new DbDataRecord("ad_license_det_tills46");
                        newRow.ID = -1;
                        newRow["license_detail_id"] = pluginLicense.ID;
                        newRow["till_id"] = tillID;
                        allLicenseDetailTills.AddRecord(newRow);

                        pluginLicense.TillDetails.Add(new LicenseInfoModuleTill { ID = -1, LicenseDetailID = pluginLicense.ID, TillID = tillID });
                    }
                }

                // Check if no. flagged is less than licensed
                if (pluginLicense.TillDetails.Count > pluginLicense.LicensedCount)
                {
                    // Returning here leaves the table unsaved, even for plugins that passed
                    // earlier, and the deletions below never run.
                    errorMessage = Trl.T("The number of tills using the plugin \"{0}\" would be higher ({1}) than the number licensed ({2}). Operation aborted",
                        plugin.PluginDescription, pluginLicense.TillDetails.Count, pluginLicense.LicensedCount);
                    return false;
                }
            }

            // For plugins no longer enabled, the matching rows are deleted from the table by
            // license detail ID and till ID; FirstOrDefault lets a till without such a row pass
            // with no delete.
            foreach (string pluginName in increasedUsage.Keys)
            {
                LicensedPluginToCheck plugin = increasedUsage[pluginName];
                var pluginLicense = licenseInfo.ModuleDetailsPerModule(plugin.LicenseModuleName);
                if (pluginLicense == null)
                {
                    continue;
                }

                foreach (int tillID in tillIDs)
                {
                    var detail = allLicenseDetailTills.GetRecords().FirstOrDefault(x => 
                        (Convert.ToInt32(x["license_detail_id"]) == pluginLicense.ID) && 
                        (Convert.ToInt32(x["till_id"]) == tillID));
                    if (detail != null)
                    {
                        allLicenseDetailTills.DeleteRecord(detail);
                    }
                }
            }

            // Rows added and rows deleted above are saved together, and only when checkOnly is
            // false.
            if (allLicenseDetailTills != null && !checkOnly)
            {
                Globals.UpdateTable(allLicenseDetailTills);
            }
            return true;
        }

        /// <summary>
        /// Returns the Enabled flag of the first entry with the same PluginName, or false when none
        /// matches, so a plugin absent from the list and one disabled in it are treated alike.
        /// </summary>
        private static bool IsLicensedPluginFlaggedInList(LicensedPluginToCheck plugin, List<LicensedPluginToCheck> list)
        {
            foreach (LicensedPluginToCheck candidate in list)
            {
                if (candidate.PluginName == plugin.PluginName)
                {
                    return candidate.Enabled;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the check list for one plugin set, using the same DeactivablePluginsList filter
        /// as CheckLicensedPluginsForTill.
        /// </summary>
        internal static List<LicensedPluginToCheck> GetLicensedPluginsForPluginSet(int pluginSetID)
        {
            List<LicensedPluginToCheck> checkList = new List<LicensedPluginToCheck>();

            var oldPluginSetRows = Globals.SelectTable(
                $"SELECT * FROM pluginset_plugins WHERE plugin_set_id = {pluginSetID}");

            foreach (DbDataRecord pluginRow in oldPluginSetRows)
            {
                string pluginName = (string)pluginRow["plugin_name"];
                string pluginDescription = (string)pluginRow["plugin_description"];
                // Here true is passed as the second argument of SafeConvert.ToBoolean, which the
                // two loops in CheckLicensedPluginsForTill do not pass.
                bool enabled = SafeConvert.ToBoolean(pluginRow["enabled"], true);
                if (Admin.DeactivablePluginsList.ContainsKey(pluginName))
                {
                    if (!string.IsNullOrEmpty(Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName))
                    {
                        checkList.Add(new LicensedPluginToCheck()
                        {
                            PluginName = pluginName, PluginDescription = pluginDescription, 
                            LicenseModuleName = Admin.DeactivablePluginsList[pluginName].LicensedPluginModuleName, 
                            Enabled = enabled
                        });
                    }
                }
            }
            return checkList;
        }

        /// <summary>
        /// One licensed plugin from a plugin set: its name matches entries across lists, its
        /// description goes into the error message, and its module name selects the license detail.
        /// </summary>
        public class LicensedPluginToCheck
        {
            /// <summary>
            /// Compared by string equality between the old and new lists, and used as the
            /// dictionary key there.
            /// </summary>
            public string PluginName;
            public string PluginDescription;
            /// <summary>
            /// Passed to ModuleDetailsPerModule to find the license detail whose TillDetails and
            /// LicensedCount are checked.
            /// </summary>
            public string LicenseModuleName;

            /// <summary>
            /// Only reduced numbers of tills in license modules for plugins
            /// if this is false.
            /// </summary>
            public bool Enabled;
        }
    }
}
