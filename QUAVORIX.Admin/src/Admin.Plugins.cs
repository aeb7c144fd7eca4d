/*
 * Loads and registers the Admin's add-ons and controls access to its functions. Plug-in and report
 * assemblies are found in configured folders, passed through a signature check, then scanned by
 * reflection for event catchers, schedulable reports, licensing data and forms, which end up on
 * the ribbon; Excel files become ribbon buttons, and batch plug-ins run by name. Static lists
 * collect admin forms, admin and till permission functions and deactivable plug-ins. GetPermission
 * resolves a function's access from the loaded permission tables, with hard-coded rules for
 * support functions and licensed modules. RefreshCache rebuilds the ribbon from the form types
 * stored in its items' tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Reflection;
using System.Linq.Expressions;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.Admin
{
    public partial class Admin
    {
        public void setActiveOperatorsFormVisibility()
        {
            // Walks the Tasks page, its Monitoring group and the ActiveOperatorsForm link, matched
            // by exact name; if any of them is missing, nothing changes.
            foreach (RibbonPage page in mainForm.rcMain.Pages)
            {
                if (page.Name.Equals("Tasks"))
                {
                    foreach (RibbonPageGroup item in page.Groups)
                    {
                        if (item.Name.Equals("Monitoring"))
                        {
                            foreach (BarButtonItemLink link in item.ItemLinks)
                            {
                                if (link.Item.Name.Equals("ActiveOperatorsForm"))
                                {
                                    // The link is shown only while the system parameters have
                                    // active-operator logging switched on.
                                    link.Visible = SystemParameters.LogActiveOperators;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void RefreshCache()
        {
            try
            {
                Trace.Trc("Refreshing cache");
                Globals.InvalidateCacheFile();
                // Collect the form types of all ribbon items
                List<Type> types = new List<Type>();

                foreach (BarItem item in mainForm.rcMain.Items)
                {
                    Type formType = item?.Tag as Type;
                    if (formType != null)
                    {
                        types.Add(formType);
                    }
                }

                mainForm.rcMain.Pages.Clear();
                mainForm.rcMain.Items.Clear();
                mainForm.rcMain.PageHeaderItemLinks.Clear();
                // Clearing the page header links also removes the help button, so it is added back
                // before the forms are rebuilt.
                mainForm.rcMain.PageHeaderItemLinks.Add(mainForm.bbiHelp);
                mainForm.Refresh();

                foreach (Type type in types)
                {
                    // AddForm is called with the same true flag the plug-in loader uses, so each
                    // form is placed on the ribbon again from its type.
                    AddForm(type, true);
                }

                // Visibility is applied only after all forms are back, so the menu rules and PM's
                // per-form rules see the complete ribbon.
                mainForm.SetMenuVisibility();
                PM.SetMenuVisibilitiy(mainForm);
                mainForm.SetStatusBar(Globals.Operator["description"].ToString(), Globals.AuthenticatedUserUsername, ConnectionParameter.Description, Trl.OperatorLanguageID);
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown, so a partly rebuilt ribbon can remain on
                // screen.
                Trace.LogException(ex, "Error while refreshing cache");
            }
        }

        private void bsvbiReLogin_ItemClick(object sender, DevExpress.XtraBars.Ribbon.BackstageViewItemEventArgs e)
        {
            // The threshold of one leaves room for the BackstageView form, which every loop here
            // skips by its type name.
            if (mainForm.OwnedForms.Length > 1)
            {
                // The collection is copied into an ArrayList first, because disposing or closing a
                // form changes OwnedForms while it is being enumerated.
                foreach (Form item in new ArrayList(mainForm.OwnedForms))
                {
                    // Hidden owned forms are disposed without asking, so that only visible windows
                    // count toward the check below.
                    if (item != null && !item.GetType().FullName.Contains("BackstageView") && !item.Visible)
                    {
                        item.Dispose();
                    }
                }
            }
            mainForm.backstageViewControl.Close();
            // The backstage view is closed first. The user is asked only when a window other than
            // the one tolerated owned form is still open; answering No cancels the re-login.
            if (mainForm.MdiChildren.Length + mainForm.OwnedForms.Length > 1)
            {
                if (QUAVORIXMessageBox.Show(Trl.T("The re-login can't be performed while there is one or more open windows.\nWould you like to close all the open windows?\n(All unsaved data will be lost)"), "QUAVORIX", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    foreach (Form item in new ArrayList(mainForm.MdiChildren))
                    {
                        item.Close();
                    }
                    if (mainForm.OwnedForms.Length > 1)
                    {
                        foreach (Form item in new ArrayList(mainForm.OwnedForms))
                        {
                            if (item != null && !item.GetType().FullName.Contains("BackstageView"))
                            {
                                item.Close();
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            // The counts are checked again because a form can refuse to close, for example when
            // its own closing handler cancels.
            if (mainForm.MdiChildren.Length > 0)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please close all open windows before logging in again"), "QUAVORIX", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (mainForm.OwnedForms.Length > 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("Please close all open reports before logging in again"), "QUAVORIX", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // User parameters are written from the ribbon before the login and read back only
            // after it succeeds; a failed login closes the Admin.
            ConfigParameters.WriteUserParameters(mainForm.rcMain);
            bool result = Login(true, false);

            if (result)
            {
                ConfigParameters.ReadUserParameters(mainForm.rcMain);
                mainForm.ReloadUserPreference();
            }
            else
            {
                Close();
            }
        }

        private Boolean CheckForCountryTaxes(DbSystemParameters.CountryCodes countryCode)
        {
            // Without system parameters the country cannot be judged, so the answer is false.
            if (SystemParameters == null)
            {
                return false;
            }

            // A match on the system's own country is enough on its own; the queries below handle
            // installations that span countries.
            if (SystemParameters.Country == countryCode)
            {
                return true;
            }

            try
            {
                // With a shop, and not offline, the count checks whether the shop's location lies
                // in a region of that country. For example, a shop whose region has country 3
                // gives count 1 for code 3 and 0 for code 5.
                if (AdminShop != null && !Globals.Offline)
                {
                    var countRecord = Globals.SelectRecord(String.Format("select count(r.country) count_country from shops s, locations l, regions r where s.id = {0} and l.id = s.location_id and r.id = l.region_id and r.country = {1}", SqlHelper.Quote(AdminShop.ID.ToString()), SafeConvert.ToInt32(countryCode)));
                    if (SafeConvert.ToInt32(countRecord["count_country"]) > 0)
                    {
                        return true;
                    }
                }

                // Without a shop, a multi-country system counts any region with that country. If
                // neither branch applies, including offline with a shop, the result is false.
                if (AdminShop == null && SystemParameters.MultiCountry)
                {
                    var countRecord = Globals.SelectRecord(String.Format("select count(*) count_country from regions where country = {0}", SafeConvert.ToInt32(countryCode)));
                    return (SafeConvert.ToInt32(countRecord["count_country"]) > 0);
                }
            }
            catch (Exception ex)
            {
                // Query errors are logged and treated as no match.
                Trace.LogException(ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Load all plugin files from the defined directories
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="fileNames"></param>
        private void LoadPlugins(StringCollection paths, string fileNames)
        {
            // Holds bare file names only, so a plug-in of the same name in a later folder is
            // ignored and the first folder in the list wins.
            var pluginFileNames = new StringCollection();
            // pluginFiles is built only on the first call; later calls load the same cached list
            // without scanning the folders again.
            if (pluginFiles == null)
            {
                pluginFiles = new StringCollection();
                foreach (string path in paths)
                {
                    // Each entry may hold several folders separated by semicolons, and each one is
                    // trimmed before it is turned into a full path.
                    foreach (string pathRecord in path.Split(';'))
                    {
                        string pluginPath = Path.GetFullPath(pathRecord.Trim());
                        if (Directory.Exists(pluginPath))
                        {
                            foreach (string file in Directory.GetFiles(pluginPath, fileNames))
                            {
                                if (!pluginFileNames.Contains(Path.GetFileName(file)))
                                {
                                    pluginFileNames.Add(Path.GetFileName(file));
                                    pluginFiles.Add(file);
                                }
                            }
                        }
                        else
                        {
                            // A missing default Plugins or Reports folder is accepted silently;
                            // any other missing folder is traced. The test needs the trailing
                            // separator, so a path given without it is traced as well.
                            if (!pluginPath.EndsWith(@"\Plugins\") && !pluginPath.EndsWith(@"\Reports\"))
                            {
                                QUAVORIX.Core.Debug.Trace.Trc(@"Plugin directory {0} not present", pluginPath);
                            }
                        }
                    }
                }
            }
            LoadPlugin(pluginFiles);
        }

        private void LoadReports(StringCollection reportPaths)
        {
            foreach (string reportPath in reportPaths)
            {
                foreach (string pathRecord in reportPath.Split(';'))
                {
                    // Reports take the string overload, which scans one folder for names
                    // containing Report and loads it straight away, without the shared cache or
                    // the dependency sort.
                    LoadPlugins(pathRecord, "*Report*.dll");
                }
            }
        }

        private void LoadPrograms(StringCollection reportPaths)
        {
            foreach (string reportPath in reportPaths)
            {
                foreach (string pathRecord in reportPath.Split(';'))
                {
                    LoadPrograms(pathRecord, "*.xls");
                }
            }
        }

        private void LoadPrograms(string programsPath, string fileNames)
        {
            // Missing folders are skipped silently.
            programsPath = programsPath.Trim();
            if (!Directory.Exists(Path.GetFullPath(programsPath)))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(Path.GetFullPath(programsPath), fileNames))
            {
                string fileName = Path.GetFileName(file);
                // Each workbook gets a yes/no admin permission keyed by its file name, so two
                // workbooks with the same name in different folders share one permission.
                AddAdminPermission(fileName, fileName, true);

                // Each matching .xls file becomes a button on the Reports page, labelled with its
                // file name and shown with the Excel icon.
                var mp = new MenuProgram(file) { Name = fileName, RibbonPageName = "Reports", MenuText = fileName, Icon = Properties.Resources.Excel };
                mainForm.CreateRibbonButton(mp, false);
            }
        }

        /// <summary>
        /// False, after tracing why, for an assembly that fails the plug-in signature check. When
        /// SystemParameters is not loaded yet, the default country and check type 0 are used.
        /// </summary>
        private static bool VerifyPluginSignature(Assembly assembly)
        {
            // The out message is traced only when the check fails.
            if (Globals.AV.VerifyAssemblySignature(assembly, out var signatureErrorMessage, SystemParameters?.Country ?? default(DbSystemParameters.CountryCodes), SystemParameters?.CheckSignaturePlugin ?? 0))
                return true;
            Trace.Trc(signatureErrorMessage);
            return false;
        }

        /// <summary>
        /// Looks for the batch plugins in the defined paths
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="commandLineArgs"></param>
        private void ExecuteBatchPlugins(StringCollection paths, string[] commandLineArgs)
        {
            // Folders are tried in order and the first one that runs the batch ends the search.
            // Unlike plug-in loading, entries are not split on semicolons here.
            foreach (string path in paths)
            {
                if (ExecuteBatchPlugins(path, commandLineArgs))
                {
                    return;
                }
            }

            // The error is shown once, after every folder has failed.
            QUAVORIXMessageBox.Show(Trl.T("Batch command {0} not found or batch parameter errors.", batchNameToExecute), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private bool ExecuteBatchPlugins(string pluginsPath, string[] commandLineArgs)
        {
            pluginsPath = pluginsPath.Trim();
            if (!Directory.Exists(Path.GetFullPath(pluginsPath)))
            {
                return false;
            }

            foreach (string file in Directory.GetFiles(Path.GetFullPath(pluginsPath), "*Plugin*.dll"))
            {
                // Each file matching *Plugin*.dll is loaded before its signature is checked, and
                // assemblies that fail are skipped.
                var assembly = Assembly.LoadFile(file);

                if (!VerifyPluginSignature(assembly))
                {
                    continue;
                }

                foreach (Type type in assembly.GetTypes())
                {
                    if (typeof(IAdminBatch).IsAssignableFrom(type))
                    {
                        var plugin = (IAdminBatch)Activator.CreateInstance(type);
                        // Batch names are compared without regard to case against
                        // batchNameToExecute.
                        if (plugin.BatchName.ToLower() != batchNameToExecute.ToLower())
                        {
                            continue;
                        }

                        if (!ParseBatchCommandLine(commandLineArgs, plugin))
                        {
                            // When the command-line parameters do not parse for the matching
                            // plug-in, the rest of this assembly is abandoned and the scan
                            // continues with the next file.
                            break;
                        }

                        plugin.ExecuteBatch();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Cycles all plugin files to make sure that only the plugins with dependenties in the plugins folder are loaded
        /// </summary>
        /// <param name="myPluginFiles"></param>
        private void LoadPlugin(StringCollection myPluginFiles)
        {
            string notLoadedPluginNames;

            // The plug-ins are loaded only when the sort call returns true, using the collection
            // as it stands after that call.
            if (Util.SortPluginsList(myPluginFiles, out notLoadedPluginNames))
            {
                LoadPluginsReportsDll(myPluginFiles);
            }

            // The names that could not be loaded are reported in the trace and to the user,
            // whatever the sort call returned.
            if (notLoadedPluginNames != @"")
            {
                QUAVORIX.Core.Debug.Trace.Trc(@"Plugin:
{0}
could not be loaded, some references dll are missing, check it again!", notLoadedPluginNames);
                QUAVORIXMessageBox.Show(Trl.T(@"Plugin:
{0}
could not be loaded, some references dll are missing, check it again!", notLoadedPluginNames), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Loads the plugin files matching the given pattern from a directory
        /// </summary>
        /// <param name="pluginsPath">The path to the plugins</param>
        /// <param name="fileNames">The filenames in the path</param>
        private void LoadPlugins(string pluginsPath, string fileNames)
        {
            // The path is trimmed and made absolute before the existence check, so relative
            // folders resolve against the current directory.
            pluginsPath = Path.GetFullPath(pluginsPath.Trim());
            if (!Directory.Exists(pluginsPath))
            {
                if (!pluginsPath.EndsWith(@"\Plugins\") && !pluginsPath.EndsWith(@"\Reports\"))
                {
                    QUAVORIX.Core.Debug.Trace.Trc(@"Plugin directory {0} not present", pluginsPath);
                }

                return;
            }

            var files = Directory.GetFiles(pluginsPath, fileNames);
            LoadPluginsReportsDll(files);
        }

        private void LoadPluginsReportsDll(StringCollection pluginFilesCollection)
        {
            // Copies the collection into an array so both overloads share one loader.
            string[] pluginFilesArray = new string[pluginFilesCollection.Count];
            pluginFilesCollection.CopyTo(pluginFilesArray, 0);
            LoadPluginsReportsDll(pluginFilesArray);
        }

        /// <summary>
        /// Loads the given plugin files, registers their event catchers and schedulable reports
        /// and adds the forms they contain.
        /// </summary>
        /// <param name="myPluginFiles">The array of the Files</param>
        private void LoadPluginsReportsDll(string[] myPluginFiles)
        {
            foreach (string s in myPluginFiles)
            {
                // we check for an associated dictionary
                var dicFile = Path.ChangeExtension(s, ".dic");
                // A .dic file with the same base name is loaded as a translation dictionary. This
                // happens before the signature check, so the dictionary is loaded even when the
                // assembly is later skipped.
                if (File.Exists(dicFile))
                {
                    Trace.Log("Plugin dictionary {0} loaded", dicFile);
                    Trl.LoadDictionary(dicFile);
                    if (configurationLogger != null)
                    {
                        configurationLogger.LogConfigurationLine("6.Custom dictionaries", Path.GetFileName(dicFile), Path.GetFileName(s), dicFile);
                    }
                }
                var assembly = Assembly.LoadFile(s);
                FileVersionInfo dllInfo = FileVersionInfo.GetVersionInfo(s);

                // An assembly that fails the signature check is skipped entirely, with no forms,
                // reports or event catchers.
                if (!VerifyPluginSignature(assembly))
                {
                    continue;
                }

                // The plug-in record is created from the assembly and its product version; the
                // steps below fill in its event catchers and licensing fields.
                var pluginInfo = Globals.AddPlugin(assembly, dllInfo.ProductVersion);
                // Types are taken in name order, so registration follows that order, not their
                // order in the assembly.
                var types = assembly.GetTypes().OrderBy(x => x.Name);
                var allReportTypesLoaded = true;

                // In stock stand-alone mode only assemblies implementing IStockStandAlone are loaded
                if (!IsStockStandAlone || IsIStockStandAlone(assembly))
                {
                    // Ensures each DLL is written to the configuration log only once, however many
                    // IPlugin types it holds.
                    List<string> assemblyPlugins = new List<string>();
                    foreach (Type type in types)
                    {
                        if (typeof(IPlugin).IsAssignableFrom(type))
                        {
                            DateTime buildDate = QUAVORIX.Utilities.Util.GetAssemblyBuildDate(assembly.Location);
                            Trace.Log("Loaded plugin {0}, version {1}, build date {2}. Added event catcher {3}", s, dllInfo.ProductVersion, buildDate, type.FullName);

                            string DLLFile = Path.GetFileName(s);
                            if (configurationLogger != null)
                            {
                                if (!assemblyPlugins.Contains(DLLFile))
                                {
                                    assemblyPlugins.Add(DLLFile);
                                    configurationLogger.LogConfigurationLine("4.Plugins", DLLFile, dllInfo.ProductVersion, buildDate.ToString());
                                }
                            }

                            // An event catcher of the same full type name that is already on the
                            // plug-in record is reused instead of created again, so a catcher is
                            // never registered twice on one record.
                            IPlugin eventCatcher = pluginInfo.RegisteredEventCatchers.Where(x => x.GetType().FullName == type.FullName).FirstOrDefault() as IPlugin;
                            if (eventCatcher == null)
                            {
                                eventCatcher = (IPlugin)Activator.CreateInstance(type);
                                pluginInfo.RegisteredEventCatchers.Add(eventCatcher);
                            }
                            // A plug-in with database packages has them installed in the Admin's
                            // database before it registers (not offline: no front-end server then).
                            if (eventCatcher is QUAVORIX.Update.Components.IDbUpdate dbUpdate && FrontEndServer != null)
                            {
                                UpdatePluginDbStructure(s, dbUpdate);
                            }
                            // The flag is overwritten for each IPlugin type, so the value from the
                            // last such type in name order decides whether forms are added.
                            // Register returning true suppresses the forms.
                            allReportTypesLoaded = !eventCatcher.Register(PM, mainForm);
                        }
                        if (typeof(IScheduledReport).IsAssignableFrom(type))
                        {
                            IScheduledReport schedulableType = (IScheduledReport)Activator.CreateInstance(type);
                            Trace.Log("Loaded schedulable report {0}, version {1}. Full type name: {2}", schedulableType.ReportName, dllInfo.ProductVersion, type.FullName);
                            if (configurationLogger != null)
                            {
                                configurationLogger.LogConfigurationLine("5.Reports", schedulableType.ReportName, dllInfo.ProductVersion, type.FullName);
                            }
                            // Without a report name, the last segment of the type name is used, so
                            // X.Reports.SalesReport is shown as SalesReport. Entries are keyed by
                            // full type name.
                            string displayName = schedulableType.ReportName ?? type.FullName.Substring(type.FullName.LastIndexOf(".") + 1);
                            schedulableReports.Add(type.FullName, displayName);
                        }
                        if (typeof(ILicensedAdminPlugin).IsAssignableFrom(type))
                        {
                            if (pluginInfo != null)
                            {
                                // A separate instance is created only to read the module ID; it is
                                // not registered.
                                var eventCatcher = (ILicensedAdminPlugin)Activator.CreateInstance(type);
                                pluginInfo.LicensedModuleID = eventCatcher.ModuleID;
                            }
                        }
                        if (typeof(ILicensedAdminPluginAdvanced).IsAssignableFrom(type))
                        {
                            if (pluginInfo != null)
                            {
                                var eventCatcher = (ILicensedAdminPluginAdvanced)Activator.CreateInstance(type);
                                // The unload settings are copied from a throwaway instance onto
                                // the plug-in record.
                                pluginInfo.ForceModuleUnload = eventCatcher.ForceModuleUnload;
                                pluginInfo.ForceModuleUnloadMessage = eventCatcher.ForceModuleUnloadMessage;
                            }
                        }
                    }

                    if (allReportTypesLoaded)
                    {
                        foreach (Type type in types)
                        {
                            // A type that implements several of these interfaces is handled by
                            // each matching branch, so the second loop can add a form for a type
                            // that was also registered as an event catcher.
                            if (typeof(IAdminForm).IsAssignableFrom(type))
                            {
                                Trace.Log("Loaded plugin {0}, version {1}. Added form {2}", s, dllInfo.ProductVersion, type.FullName);
                                // When AddForm returns false and the type derives from FormBase,
                                // the main form records it as an override of an existing form.
                                if (!AddForm(type, true))
                                {
                                    if (typeof(FormBase).IsAssignableFrom(type))
                                    {
                                        mainForm.AddPluginFormOverride(type);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hands the plug-in's database packages to the front-end server, which installs them in the
        /// database of the Admin's alias; the packages it refuses are reported as the loader reports
        /// plug-ins that cannot be loaded.
        /// </summary>
        private void UpdatePluginDbStructure(string pluginFile, QUAVORIX.Update.Components.IDbUpdate dbUpdate)
        {
            QUAVORIX.DbUpdate.Shared.Models.ComponentVersion[] refused = FrontEndServer.UpdateDbStructure(Globals.DbAlias, dbUpdate.GetTsxsStrings());
            // A null or empty result means every package was accepted. In both cases loading
            // carries on and the plug-in still registers.
            if (refused != null && refused.Length > 0)
            {
                string message = string.Format("Plugin:\n{0}\n{1}", Path.GetFileName(pluginFile), QUAVORIX.DbUpdate.Shared.Utils.DbUpdateUtils.GetErrorMessage(refused));
                QUAVORIX.Core.Debug.Trace.Trc(message);
                QUAVORIXMessageBox.Show(message, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool IsIStockStandAlone(Assembly assembly)
        {
            // Only exported types are checked, and the interface is matched by simple name, so an
            // IStockStandAlone interface from any namespace counts.
            foreach (var type in assembly.GetExportedTypes())
            {
                if (type.GetInterface("IStockStandAlone") != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles the events related to any insert, update or delete within the local database.
        /// </summary>
        /// <param name="tableName">The changed database table's name</param>
        private void TableModified(string tableName)
        {
            // The name is upper-cased first, so table names match whatever their case.
            switch (tableName.ToUpper())
            {
                // If any condition in the Visibility criteria table changes, refresh all related visibility macros
                case "VISIBILITY_CRITERIA":
                case "LOCATIONS":
                case "REGIONS":
                case "SHOP_OWNERS":
                case "SHOP_TYPES":
                case "SHOPS":
                case "OPERATORS":
                case "CURRENCIES":
                    // Each of these tables can change which records fall under a visibility
                    // criterion, so the current operator's macros are rebuilt with the read-only
                    // price level IDs.
                    VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), ReadOnlyPricelevelIDs);
                    break;
                default:
                    break;
            }
        }

        public static void AddAdminForm(string menuName, Type formType)
        {
            // Only strict subclasses of FormBase are accepted; FormBase itself and null are
            // ignored without error.
            if (formType != null && formType.IsSubclassOf(typeof(QUAVORIX.Admin.Components.FormBase)))
            {
                var typeName = formType.AssemblyQualifiedName;
                // Ampersands are removed from the menu name, so "&Shops" and "Shops" map to the
                // same key, and the first type registered under a key is kept.
                var key = menuName.Replace("&", string.Empty);
                if (!AdminFormList.ContainsKey(key))
                {
                    AdminFormList.Add(key, typeName);
                }
            }
        }

        public static void AddAdminPermission(string formName, string formTitle, bool isYesNo)
        {
            // A linear scan keeps the first registration of a function name; later calls with
            // other titles are ignored.
            foreach (Permission permission in AdminPermissionList)
            {
                if (permission.FunctionName == formName)
                {
                    return;
                }
            }
            // Admin permissions are never registered with limited occurrences.
            AdminPermissionList.Add(new Permission(formName, formTitle, isYesNo, false));
        }

        /// <summary>
        /// Adds a new permission function
        /// </summary>
        /// <param name="functionName">The function's name</param>
        /// <param name="description">The function's description</param>
        /// <param name="limitedOccurrences">True allows the function to be limited to an X amount of usages.</param>
        public static void AddTillPermission(string functionName, string description, bool limitedOccurrences = false)
        {
            foreach (Permission permission in TillPermissionList)
            {
                if (permission.FunctionName == functionName)
                {
                    return;
                }
            }
            // Till functions are always registered as yes/no permissions.
            TillPermissionList.Add(new Permission(functionName, description, true, limitedOccurrences));
        }

        private static Permissions GetPermission(DbDataTable table, string functionName)
        {
            // A missing table, or a function without a row, counts as authorized because it is not
            // in the table.
            Permissions retVal = Permissions.AuthorizedNotInPermissionTable;
            if (table == null)
            {
                return retVal;
            }
            for (int i = 0; i < table.RecordCount; i++)
            {
                DbDataRecord record = table.GetRecord(i);

                if (record["function_name"].ToString() != functionName)
                {
                    continue;
                }
                // Only the first row with the function name is used. A value of 0 denies, 1
                // allows, and any other value keeps the default. For example, a row with value 2
                // gives AuthorizedNotInPermissionTable.
                switch (Convert.ToInt32(record["permission"]))
                {
                    case 0:
                        retVal = Permissions.NotAuthorized;
                        break;
                    case 1:
                        retVal = Permissions.Authorized;
                        break;
                    default:
                        break;
                }
                break;
            }
            return retVal;
        }

        public static Permissions GetPermission(string tableName, string functionName)
        {
            // Before the permission tables are loaded, every function is treated as authorized.
            if (adminPermissionValues == null)
            {
                return Permissions.AuthorizedNotInPermissionTable;
            }
            // Any table name other than the admin table's, compared upper-cased, is resolved
            // against the till permission values.
            if (tableName.ToUpper() != adminPermissionValues.DbTableName)
            {
                return GetPermission(tillPermissionValues, functionName);
            }
            // Operators above access level 9000 count as having database credentials; the support
            // and maintenance functions below are denied to everyone else.
            bool hasDatabaseCredentials = OperatorProfile.AccessLevel > 9000;
            Permissions permission;

            // Some special handling for cases where the relation of a permission function to a permission level cannot be simply added to the permissions table.

            if (functionName == "SupportParamsForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return Permissions.AuthorizedNotInPermissionTable;
            }
            if (functionName == "RequestSupportDataForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return Permissions.AuthorizedNotInPermissionTable;
            }
            if (functionName == "SQLForm")
            {
                // SQLForm and ChangeConnectionsProtocolsForm also need their table entry. The
                // other special functions are allowed outright once the level check passes.
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return GetPermission(adminPermissionValues, functionName);
            }
            if (functionName == "ChangeConnectionsProtocolsForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return GetPermission(adminPermissionValues, functionName);
            }
            if (functionName == "RemoteSupportForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return Permissions.AuthorizedNotInPermissionTable;
            }
            if (functionName == "ExportSupportBaseDataForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return Permissions.AuthorizedNotInPermissionTable;
            }
            if (functionName == "ConvertToEnhancedForm")
            {
                if (!hasDatabaseCredentials)
                    return Permissions.NotAuthorized;
                else
                    return Permissions.AuthorizedNotInPermissionTable;
            }

            permission = GetPermission(adminPermissionValues, functionName);

            // If the functionality is disabled by a counter condition in the code, override the general permission only if access is currently authorized
            if (permission != Permissions.NotAuthorized)
            {
                // The drink dispenser form is disabled when its module is inactive. The promotion
                // forms depend on the loyalty bundle, but that check runs only for functions other
                // than the drink dispenser form.
                if (functionName.ToLower() == "drinkdispensersform" && !ModuleDrinkDispenserActive)
                {
                    permission = Permissions.NotAuthorized;
                }
                else if (!LoyaltyBundleActive)
                {
                    if (functionName.ToLower() == "promotionsform" || functionName.ToLower() == "promoitemscomplexfiltersform" || functionName.ToLower() == "promotionalpicturesform")
                    {
                        permission = Permissions.NotAuthorized;
                    }
                }
            }
            return permission;
        }

        private Permissions OnGetPermission(string formName)
        {
            // Always passes the admin table's name, so requests from forms go through the admin
            // branch with its special rules.
            return Admin.GetPermission(adminPermissionValues.DbTableName, formName);
        }

        public static void AddDeactivablePlugin(string pluginName, string pluginDescription, string licensedPluginModuleName = null)
        {
            // Names are lower-cased, so registrations differing only in case share one entry, and
            // the first description and module name are kept.
            pluginName = pluginName.ToLower();
            if (DeactivablePluginsList.ContainsKey(pluginName))
            {
                return;
            }
            DeactivablePluginsList.Add(pluginName, new DeactivablePlugin(pluginName, pluginDescription, licensedPluginModuleName));
        }

        public static void AddDeactivablePluginFunction(string pluginName, string functionName, string functionDescription)
        {
            pluginName = pluginName.ToLower();
            DeactivablePlugin deactPlugin = null;
            // The plug-in must have been added with AddDeactivablePlugin first, under any case of
            // the same name; otherwise an ArgumentException is thrown.
            if (DeactivablePluginsList.ContainsKey(pluginName))
            {
                deactPlugin = DeactivablePluginsList[pluginName];
            }
            if (deactPlugin == null)
            {
                throw new ArgumentException(string.Format("Plugin with name {0} not found in the list of deactivable plugins while trying to add function {1}", pluginName, functionName));
            }
            deactPlugin.AddDeactivableFunction(functionName, functionDescription);
        }
    }
}
