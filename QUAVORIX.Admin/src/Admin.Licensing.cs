/*
 * Runs the Admin's periodic maintenance pass and the session-level checks around it. The pass
 * works out a per-session machine ID and a domain-qualified machine name. On regular passes it
 * activates beta features and checks the license. It then renews or releases a concurrency lease
 * with the server and closes the application when the lease, remote support or a server call
 * fails. WMI-based hardware strings, cached per WMI class in mgClasses, feed both the beta-key
 * check and a certification string. The rest covers shutdown, usage logging, operator password
 * changes checked against policy history, and UI refresh on language change. A null timer state
 * marks a regular pass; Close and CheckReferences re-enter the method with false, which boxes to a
 * non-null object and so marks a closing pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.FrontEnd.Server;
using System.Text;
using QUAVORIX.Admin.Plugins;
using LicenseManager = QUAVORIX.FrontEnd.Server.LicenseManager;

namespace QUAVORIX.Admin
{
    public partial class Admin
    {
        #region Events

        /// <summary>
        /// A null state means a regular timer pass. Any non-null state (false from Close and
        /// CheckReferences) means the application is shutting down. In that case the beta key and
        /// license checks, the lease and remote-support error dialogs and the menu refresh are
        /// skipped, and the lease is removed instead.
        /// </summary>
        private void maintenanceTimer_Elapsed(object state)
        {
            // computerID is worked out once and cached in the field for later passes. It starts as
            // the machine name and is replaced by the WMI product UUID when one can be read.
            if (computerID == null)
            {
                computerID = Environment.MachineName;
                uint sessionID = 0;

                try
                {
                    // Every instance overwrites computerID, so the last readable UUID wins. A
                    // failed read on one instance is ignored. A failed WMI query is logged, and
                    // the machine name is kept.
                    var cSys = new ManagementClass("Win32_ComputerSystemProduct");
                    foreach (var cInst in cSys.GetInstances())
                    {
                        try
                        {
                            computerID = cInst["UUID"].ToString().Trim();
                        }
                        catch { }
                    }
                }
                catch (Exception e)
                {
                    Trace.LogException(e, false);
                }

                // Session 0 adds no suffix. Any other session appends it, so with WMI failing,
                // machine "PC1" in session 2 gives "PC1.2". Separate Windows sessions on one host
                // therefore report different IDs to the lease server.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && ProcessIdToSessionId(GetCurrentProcessId(), out sessionID))
                {
                    if (sessionID > 0)
                    {
                        computerID += "." + sessionID;
                    }
                }
            }

            // machineName is recomputed on every pass and becomes "DOMAIN\PC1" when USERDOMAIN is
            // set and differs from the machine name. With a local account, USERDOMAIN equals the
            // machine name, so the bare name is kept.
            string machineName = Environment.MachineName;

            string userDomain = Environment.GetEnvironmentVariable("USERDOMAIN");
            if (!string.IsNullOrEmpty(userDomain) && userDomain != machineName)
            {
                machineName = userDomain + @"\" + machineName;
            }
            string operatorName = Environment.UserName;

            if (state == null)
            { //otherwise strange things can happen during data update process
                // The key file is looked for in the entry assembly's directory, or in "." if that
                // directory is null. Only its first line is read. It is verified against
                // GetMachineID, so a key only activates beta features on matching hardware.
                string betaKeyFullName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) ?? ".", "QUAVORIXBetaKey.bkf");
                if (File.Exists(betaKeyFullName))
                {
                    Trace.Trc("Beta key file found");
                    try
                    {
                        string betaKey;
                        using (var rd = File.OpenText(betaKeyFullName))
                        {
                            betaKey = rd.ReadLine();
                        }
                        if (betaKey != null)
                        {
                            BetaKeyActive = FrontEndServer.VerifyBetaKey(betaKey, GetMachineID());
                            if (BetaKeyActive)
                            {
                                mainForm.SetBetaBarText("*** Beta features activated ***");
                            }
                            else
                            {
                                Trace.Trc("Invalid beta key file, beta features not activated");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.LogException(e);
                    }
                }

                // The license is checked only on regular passes, before the lease is renewed.
                CheckLicense();
            }
            try
            {
                // concurrency license check disabled for internal licenses
                if (!SafeConvert.ToBoolean(LicenseData["InternalLicense"]) && !IsStockStandAlone && !Globals.Offline)
                {
                    // The lease step is skipped for internal licenses, stock stand-alone mode and
                    // offline mode. leaseResult, userName and terminalName get values on every
                    // branch, including the exception path, so the code after the inner try can
                    // read them.
                    bool leaseResult;
                    string userName;
                    string terminalName;
                    try
                    {
                        DateTime expiryUtc;
                        // ZM installations renew through LicenseManager.Lease, with a trailing
                        // argument of 1. With an authenticated user, or when closing, the lease
                        // counts as renewed without a server call. Otherwise RenewLease3 is called
                        // with the franchisee identifier. Each server call receives state != null
                        // as its closing flag.
                        if (_isZM)
                            leaseResult = LicenseManager.Lease.RenewLease(Globals.DbAlias, computerID, machineName, operatorName, state != null, out userName, out terminalName, out expiryUtc, 1);
                        else if (Globals.AuthenticatedUser != null || state != null)
                        {
                            //in case of StandAlone we don't need to check every application the concurrency, while the operator is registered.
                            //in this case we will have a link between username and computername: check it with another function..
                            //if state != null we're closing the application: do not check
                            leaseResult = true;
                            userName = "";
                            terminalName = "";
                        }
                        else
                        {
                            leaseResult = FrontEndServer.RenewLease3(Globals.DbAlias, franchiseeIdentifier, computerID, machineName, operatorName, state != null, out userName, out terminalName, out expiryUtc);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lease call counts as a successful renewal, so a server outage
                        // alone never closes the Admin through this branch.
                        Trace.LogException(ex, "Exception trying to call RenewLease", false);
                        leaseResult = true; // if server fails, do not concider that as a license error
                        userName = "";
                        terminalName = "";
                    }

                    // Only a refused lease on a regular pass closes the application. If the server
                    // returns null for both user and terminal, the message is replaced with one
                    // about the franchisee name.
                    if (!leaseResult && state == null)
                    {
                        string message = Trl.T("Program execution not possible: too many computers are using QUAVORIX Admin.\n"
                            + "The user {0} is currently using the Admin on computer {1}\nIt will be possible to run the program when a user closes his client", userName, terminalName);

                        if (userName == null && terminalName == null)
                        {
                            message = Trl.T("Program execution not possible: check the franchisee name into ini file.");
                        }

                        // The timer callback normally runs off the UI thread, so the dialog is
                        // marshalled through Invoke onto mainForm's thread.
                        if (mainForm.InvokeRequired)
                        {
                            mainForm.Invoke(new ShowMessageEvent(ShowError), mainForm, message, Trl.T("Concurrent license abuse"));
                        }
                        else
                        {
                            ShowError(mainForm, message, Trl.T("Concurrent license abuse"));
                        }

                        if (adminUsageLog != null)
                        {
                            adminUsageLog["concurrent_abuse"] = 1;
                        }

                        // Close re-enters this method with a closing state, which removes the
                        // lease before the application exits.
                        Close();
                    }
                }

                //Check if RemoteSupport is enabled
                if (Globals.AuthenticatedUser != null && !Globals.Offline)
                {
                    bool isDisabled = false;
                    // Remote support is checked only for an authenticated user while online. A
                    // refusal closes the application only on a regular pass. An exception from
                    // this call falls through to the server-error handler below.
                    if (!Globals.Server.IsRemoteSupportEnabled(Globals.DbAlias, out DateTime? remoteSupportExpiry))
                    {
                        isDisabled = true;
                    }

                    if (isDisabled && state == null)
                    {
                        string message = Trl.T("Remote Support access has been disabled or has expired. Application will be closed now.");

                        if (mainForm.InvokeRequired)
                        {
                            mainForm.Invoke(new ShowMessageEvent(ShowError), mainForm, message, Trl.T("Remote Support expired"));
                        }
                        else
                        {
                            ShowError(mainForm, message, Trl.T("Remote Support expired"));
                        }

                        Close();
                    }
                }

                // On a regular pass the menus are refreshed on the UI thread, using the license
                // state just checked. On a closing pass the lease is removed, and any failure is
                // ignored so shutdown can go on.
                if (state == null)
                {
                    if (mainForm.InvokeRequired)
                    {
                        mainForm.Invoke(new SimpleInvoke(SetMenuVisibility), mainForm);
                    }
                    else
                    {
                        SetMenuVisibility(mainForm);
                    }
                }
                else
                {
                    try
                    {
                        FrontEndServer.RemoveLease(Globals.DbAlias, franchiseeIdentifier, computerID);
                    }
                    catch
                    {
                        // need to catch to close the front anyway
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure inside the outer try, such as an error from the remote-support
                // query, shows a server error and closes the application.
                Trace.LogException(e);
                string message = Trl.T("Server error: {0}.\nApplication will be terminated.", e.Message);

                if (mainForm.InvokeRequired)
                {
                    mainForm.Invoke(new ShowMessageEvent(ShowError), mainForm, message, Trl.T("Server error"));
                }
                else
                {
                    ShowError(mainForm, message, Trl.T("Server error"));
                }

                Close();
            }
            // Arms one more run 60000 ms later with no period, so the timer behaves as a one-shot
            // that this method re-arms itself.
            maintenanceTimer.Change(60000, Timeout.Infinite);
        }

        /// <summary>
        /// firstLicenseCheck is read and cleared before checking, so only the first call passes
        /// true to the License checks.
        /// </summary>
        private void CheckLicense()
        {
            bool firstCheckOfLicense = firstLicenseCheck;
            firstLicenseCheck = false;

            if (mainForm.IsZM)
            {
                License.CheckZMenuLicense(mainForm, false, firstCheckOfLicense);
            }
            else
            {
                // Single-country mode comes first from SystemParameters.CheckMode. Online, with a
                // known license type, the license decides instead: any type other than
                // MultiCountry counts as single-country. Only multi-country mode runs
                // CheckReferences, through a blocking Invoke on the UI thread.
                License.CheckLicense(mainForm, false, firstCheckOfLicense);

                // Check if data update must be performed after license changes
                var singlecountry = SafeConvert.ToBoolean(SystemParameters.CheckMode);

                if (!Globals.Offline && LicenseType != LicenseTypes.None)
                    singlecountry = LicenseType != LicenseTypes.MultiCountry;

                // CheckModeEnabled to 0 value = Multicountry mode
                if (!singlecountry)
                {
                    mainForm.Invoke(new CheckReferencesEvent(CheckReferences));
                }
            }
        }

        /// <summary>
        /// Does nothing when the referenced assemblies' signatures validate. Otherwise the
        /// application is marked unusable and its windows, device readers and plugins are torn
        /// down. The operator then has to log in again; if that fails, the lease is released and
        /// the main form closes.
        /// </summary>
        private void CheckReferences()
        {
            // Verifichamo la presenza di una certificazione valida (non scaduta)
            if (!AdminUtils.ValidateReferencesAssembliesSignatures(out string errMessage))
            {
                _applicationCanBeUsed = false;
                _warningApplicationCanBeUsed = Trl.T("There are some assemblies not signed digitally.\nThe application cannot be used!");
                // A non-empty message from the validator replaces the default warning text.
                if (!string.IsNullOrWhiteSpace(errMessage))
                {
                    _warningApplicationCanBeUsed = errMessage;
                }

                mainForm.backstageViewControl.Close();

                // Chiusura finestre interne
                foreach (Form sender in new ArrayList(mainForm.MdiChildren))
                {
                    sender.Close();
                }
                // Chiusura finestre esterne
                if (mainForm.OwnedForms.Length > 1)
                {
                    // Owned forms are closed only when there are more than one. Any form whose
                    // type name contains "BackstageView" is kept.
                    foreach (Form owned in new ArrayList(mainForm.OwnedForms))
                    {
                        if (owned != null && !owned.GetType().FullName.Contains("BackstageView"))
                        {
                            owned.Close();
                        }
                    }
                }

                // Chiusura porte
                DM.DisableReaders();

                // Rimozione plugin
                foreach (string pluginFileName in Globals.PluginInfos.Keys)
                {
                    Globals.PluginInfo pi;
                    if (Globals.PluginInfos.TryGetValue(pluginFileName, out pi))
                    {
                        foreach (Globals.PluginInfoMenuDetail pmi in pi.PluginMenuItems.Values)
                        {
                            if (pmi.ReplacedMenuItem != null)
                            {
                                // A menu item the plugin replaced is put back at the plugin link's
                                // position before that link is removed. This restores the menu as
                                // it was before the plugin loaded.
                                pmi.MenuBar.InsertItem(pmi.FormMenuLink, pmi.ReplacedMenuItem);
                            }
                            pmi.MenuBar.RemoveLink(pmi.FormMenuLink);
                        }

                        License.RemovePluginEventCatchers(pi.RegisteredEventCatchers);
                    }
                }
                // The registry is cleared after the loop, since clearing it while iterating its
                // keys would break the enumeration.
                Globals.PluginInfos.Clear();

                if (Login(true, true))
                {                       
                    ConfigParameters.ReadUserParameters(mainForm.rcMain);
                    mainForm.ReloadUserPreference();
                }
                else
                {
                    // -1 is Timeout.Infinite, so the timer is stopped before the closing pass runs
                    // directly with false.
                    maintenanceTimer.Change(-1, Timeout.Infinite);
                    maintenanceTimer_Elapsed(false);
                    mainForm.Close();
                }
            }
        }

        /// <summary>
        /// Creates a unified unique hash based on cpu_id, motherboard_id and hdd_id.
        /// The different fields are concatenated in the same string. The in case some of
        /// the hardware components are swapped, the computed hash won't match the referenced
        /// one anymore.
        /// </summary>
        /// <returns>Unified certified convention hash string.</returns>
        private string GetCertifiedConventionV2String()
        {
            // Each line comes from the detailed form of GetProperty. For example, the BIOS serial
            // "XYZ" gives "Win32_BIOS-SerialNumber=Win32_BIOS.SerialNumber=XYZ;", and a missing
            // value gives "Win32_BIOS-SerialNumber=". The Windows user and domain lines are
            // appended last, and the joined lines are returned as they are.
            StringBuilder b = new StringBuilder();
            b.AppendLine( GetProperty("Win32_Processor",  "ProcessorID",     true));
            b.AppendLine( GetProperty("Win32_Processor",  "Name",            true));
            b.AppendLine( GetProperty("Win32_BIOS",       "SerialNumber",    true));
            b.AppendLine( GetProperty("Win32_BIOS",       "Manufacturer",    true));
            b.AppendLine( GetProperty("Win32_ComputerSystemProduct","IdentifyingNumber",true));
            b.AppendLine( GetProperty("Win32_ComputerSystemProduct","Name",true));
            b.AppendLine( GetProperty("Win32_ComputerSystemProduct","Vendor",true));
            b.AppendLine(GetProperty("Win32_ComputerSystemProduct", "UUID", true));
            b.AppendLine("windows_user=" +  Environment.UserName + ";");
            b.AppendLine("windows_domain=" +  Environment.UserDomainName + ";");


            return b.ToString();
        }

        /// <summary>
        /// Creates a unified unique hash based on cpu_id, motherboard_id and hdd_id.
        /// The different fields are concatenated in the same string. The in case some of 
        /// the hardware components are swapped, the computed hash won't match the referenced
        /// one anymore.
        /// </summary>
        /// <returns>Unified unique hash ID string.</returns>
        private string GetMachineID()
        {
            // Tries sources in a fixed order and stops at the first non-empty one: processor ID
            // plus name, then BIOS serial plus manufacturer, then product identifying number plus
            // name and vendor, then product UUID. If all are empty, it uses the bare machine name.
            // Each found part keeps GetProperty's "Class.Property=value;" form.
            string ret = GetProperty("Win32_Processor", "ProcessorID");
            if (ret != "")
            {
                ret += GetProperty("Win32_Processor", "Name");
            }
            else
            {
                ret = GetProperty("Win32_BIOS", "SerialNumber");
                if (ret != "")
                {
                    ret += GetProperty("Win32_BIOS", "Manufacturer");
                }
                else
                {
                    ret = GetProperty("Win32_ComputerSystemProduct", "IdentifyingNumber");
                    if (ret != "")
                    {
                        ret += GetProperty("Win32_ComputerSystemProduct", "Name");
                        ret += GetProperty("Win32_ComputerSystemProduct", "Vendor");
                    }
                    else
                    {
                        ret = GetProperty("Win32_ComputerSystemProduct", "UUID");
                        if (ret == "")
                        {
                            ret = Environment.MachineName;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Get The Hardware Key for Specific Class and Property
        /// </summary>
        /// <param name="wmiClass">Class Name (e.g. Win32_Processor)</param>
        /// <param name="propertyName">Property Name (e.g. ProcessorID)</param>
        /// <returns>WMI or MotherBoard Property</returns>
        static string GetProperty(string wmiClass, string propertyName)
        {
            // Returns the short "Class.Property=value;" form, or an empty string when nothing was
            // found.
            return GetProperty(wmiClass, propertyName, false);
        }

        /// <summary>
        /// Get The Hardware Key for Specific Class and Property
        /// </summary>
        /// <param name="wmiClass">Class Name (e.g. Win32_Processor)</param>
        /// <param name="propertyName">Property Name (e.g. ProcessorID)</param>
        /// <param name="detailed">If true, retrieve the class name and property name together with the value. This can be useful for certified convention hash
        /// based on modular components: if a component gets different it won't be accepted anymore</param>
        /// <returns>WMI or MotherBoard Property</returns>
        static string GetProperty(string wmiClass, string propertyName, bool detailed)
        {
            // The first instance with a non-blank trimmed value wins and is formatted as
            // "Class.Property=value;". Instances whose property is blank, or null (the ToString
            // call then throws and is caught), are skipped. The result stays empty if no instance
            // has a value.
            string propertyValue = "";

            try
            {
                ManagementObjectCollection collMachine;

                // Instance collections are cached per class name in the static mgClasses, so
                // repeated lookups on one class query WMI only once.
                if (mgClasses.ContainsKey(wmiClass))
                {
                    collMachine = mgClasses[wmiClass];
                }
                else
                {
                    var sysClass = new ManagementClass(wmiClass);
                    collMachine = sysClass.GetInstances();
                    mgClasses.Add(wmiClass, collMachine);
                }

                foreach (ManagementObject sys in collMachine)
                {
                    try
                    {
                        propertyValue = sys[propertyName].ToString().Trim();

                        if (propertyValue == "")
                            continue;

                        propertyValue = wmiClass + "." + propertyName + "=" + propertyValue + ";";
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // A failed WMI query is only traced. The method then returns an empty value, or in
                // detailed mode the bare "Class-Property=" prefix.
                Trace.Trc("Impossible to obtain the value for " + propertyName);
            }

            if (detailed)
                return string.Format("{0}-{1}={2}", wmiClass, propertyName, propertyValue);
            else
                return propertyValue;
        }

        #endregion Events

        #region Properties

        public static decimal RoundFactor
        {
            get
            {
                return SystemParameters.RoundFactor;
            }
        }

        public static bool UseImperialUnits
        {
            get
            {
                return SystemParameters.Country == DbSystemParameters.CountryCodes.US;
            }
        }

        /// <summary>
        /// False when SystemParameters is null. Otherwise true only for the AU, SG, US, EC and CA
        /// country codes.
        /// </summary>
        public static bool AddTaxes => SystemParameters != null && (SystemParameters.Country == DbSystemParameters.CountryCodes.AU ||
                                                                    SystemParameters.Country == DbSystemParameters.CountryCodes.SG ||
                                                                    SystemParameters.Country == DbSystemParameters.CountryCodes.US ||
                                                                    SystemParameters.Country == DbSystemParameters.CountryCodes.EC ||
                                                                    SystemParameters.Country == DbSystemParameters.CountryCodes.CA);

        public System.Collections.Specialized.StringCollection ReportsDirectories
        {
            get;
            set;
        }

        #endregion Properties

        /// <summary>
        /// Opens a modal exception dialog, disposed on return, only for logged exceptions that ask
        /// for one.
        /// </summary>
        private static void Trace_ExceptionLogged(object sender, QUAVORIX.Core.Debug.Delegates.ExceptionLoggedEventArgs args)
        {
            if (!args.ShowDialog)
                return;

            using (ShowExceptionForm dlg = new ShowExceptionForm())
            {
                dlg.SetMessage(args.ExtraMessage);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Order matters here: the timer is stopped, a closing pass releases the server lease, and
        /// then the usage record is written. Only after that is tracing closed and the application
        /// exit started.
        /// </summary>
        public void Close()
        {
            maintenanceTimer.Change(Timeout.Infinite, Timeout.Infinite);
            maintenanceTimer_Elapsed(false);

            Logout();


            Trace.Close();
            Application.Exit();
        }

        public void Logout()
        {
            if (!Globals.Offline)
            {
                // Nothing is written offline, or while the usage record still has the "0" ID set
                // in CreateAdminUsageLog. Otherwise the logout time is stamped and the record is
                // updated on the server.
                if (adminUsageLog != null && adminUsageLog["ID"].ToString() != "0")
                {
                    adminUsageLog["LOGOUT_TIMESTAMP"] = DateTime.Now;
                    Globals.Server.UpdateRecord(Globals.DbAlias, 0, null, ref adminUsageLog);
                    Trace.Trc(string.Format("Operator [ID: {0}] logged out.", adminUsageLog["OPERATOR_ID"]));
                }
            }
        }

        private static void CreateAdminUsageLog()
        {
            // The usage record is built only in memory here, with ID "0" until one is assigned.
            // LoggingEnabled is turned off on the record itself. RC builds store the full version
            // string; other builds store ToString(3, true).
            adminUsageLog = new DbDataRecord("admin_usage_log");
            adminUsageLog.LoggingEnabled = false;
            adminUsageLog["LOGIN_TIMESTAMP"] = DateTime.Now;
            adminUsageLog["LOGOUT_TIMESTAMP"] = DBNull.Value;
            adminUsageLog["CONCURRENT_ABUSE"] = 0;
            adminUsageLog["OPERATOR_ID"] = Globals.Operator.ID;
            adminUsageLog["AUTHENTICATED_USER"] = (object)Globals.AuthenticatedUserUsername ?? DBNull.Value;
            adminUsageLog["TERMINAL_NAME"] = Environment.MachineName;
            adminUsageLog["WINDOWS_USERNAME"] = Environment.UserName + "@" + Environment.UserDomainName;
            adminUsageLog["VERSION"] = Globals.SoftwareVersion.IsRCVersion ? Globals.SoftwareVersion.ToString() : Globals.SoftwareVersion.ToString(3, true);
            adminUsageLog["ID"] = "0";
        }

        /// <summary>
        /// Change the password for the destinationOperator
        /// The changeOperatorID is the ID of the operator who change
        /// the password for this destinationOperator. 
        /// </summary>
        /// <param name="destinationOperator"></param>
        /// <param name="changeOperatorID"></param>
        public static bool ChangePassword(DbDataRecord destinationOperator, int changeOperatorID, string newPassword, DateTime? newPasswordExpiry, DbPasswordPolicies policy, string authenticatedUser, Algorithm algorithm = Algorithm.SHA512)
        {
            DbOperator op = LocalDatabase.GetRecord<DbOperator>(destinationOperator);
            // The hash takes the operator's ID alongside the password, so the same password gives
            // different stored values for different operators.
            string encryptedPwd = Encryption.ComputeHash(newPassword, op.ID, algorithm);

            //if policy is null, it means we are changing the pwd for the initial setup operator. Allow without checks.
            if (policy != null)
            {
                // With a policy present, the new password must pass the check against recent
                // history, or a warning is shown and false returned before anything is written.
                // The history row then goes to the server and, if present, the local database,
                // which also gets the operator's new password and expiry.
                string user = !string.IsNullOrWhiteSpace(authenticatedUser) ? SqlHelper.Quote(authenticatedUser) : "NULL";

                List<DbPasswordHistories> histories = GetPasswordHistories(op);
                
                if (!policy.PasswordCheck(op, newPassword, histories, false, out int errCode, out string errMsg))
                {
                    QUAVORIXMessageBox.Show(errMsg, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (!newPasswordExpiry.HasValue && policy.PasswordExpirationDays > 0)
                {
                    // An expiry is filled in only when none was given and the policy sets a
                    // positive number of days. For example, 90 days sets it to now plus 90 days.
                    newPasswordExpiry = DateTime.Now.AddDays(policy.PasswordExpirationDays);
                }

                string insert = $@"INSERT INTO password_histories (id, operator_id, change_operator_id, password, password_change_date, change_authenticated_user) 
                                    VALUES ({Globals.Server.SelectNextval(Globals.DbAlias, "password_histories")}, {op.ID}, {changeOperatorID}, '{encryptedPwd}', {SqlHelper.TO_DATE(DateTime.Now, false)}, {user})";
                Globals.Server.ExecuteSql(Globals.DbAlias, insert);
                if (LocalDB != null)
                {
                    LocalDB.ExecuteSql(insert);

                    string update = $"UPDATE operators SET passwd = {SqlHelper.Quote(encryptedPwd)}, passcode_expiry_date = {SqlHelper.ToCharNull(newPasswordExpiry)} WHERE id={op.ID}";
                    LocalDB.ExecuteSql(update);
                }

            }

            // Runs for every successful change, with or without a policy. It writes the hash and
            // expiry, or DBNull when no expiry applies, into the record passed in and saves it
            // through Globals.UpdateRecord.
            destinationOperator["passwd"] = encryptedPwd;
            destinationOperator["passcode_expiry_date"] = newPasswordExpiry == null ? DBNull.Value as object : newPasswordExpiry.Value;
            Globals.UpdateRecord(ref destinationOperator);
            return true;
        }

        public static List<DbPasswordHistories> GetPasswordHistories(DbOperator op)
        {
            string query = $"SELECT * FROM password_policies WHERE id = (SELECT password_policy_id FROM permission_profiles WHERE id = {op.PermissionProfileID})";
            DbDataRecord dpp;
            // The policy comes from the local database only when offline and the local database
            // has a password_policies table. Otherwise it comes from the server.
            if (Globals.Offline && LocalDB != null && LocalDB.TableExistsInDB("password_policies"))
            {
                dpp = LocalDB.SelectRecord(query);
            }
            else
            {
                dpp = Globals.SelectRecord(query);
            }
            DbPasswordPolicies policy = LocalDatabase.GetRecord<DbPasswordPolicies>(dpp);

            string sqlHistory = $"SELECT * FROM password_histories WHERE operator_id = {op.ID} ORDER BY password_change_date desc";
            List<DbPasswordHistories> histories = new List<DbPasswordHistories>();

            // Histories are sorted newest first. Online, any server error falls back to the local
            // database.
            if (Globals.Offline)
            {
                histories.AddRange(LocalDB.SelectObjectArray<DbPasswordHistories>(sqlHistory));
            }
            else
            {
                try
                {
                    var dataTable = Globals.SelectDataTable(sqlHistory);

                    foreach (var row in dataTable.Rows)
                    {
                        var obj = LocalDBClassBase.ConvertDataRow<DbPasswordHistories>((System.Data.DataRow)row);
                        histories.Add(obj);
                    }
                }
                catch
                {
                    //If connection to server is not available (local connection), retrieve objects from local db
                    histories.AddRange(LocalDB.SelectObjectArray<DbPasswordHistories>(sqlHistory));
                }
            }

            // Only the PasswordReuseHistory newest entries are returned. For example, 7 stored
            // histories with a reuse setting of 5 return the 5 most recent, and a setting of 0
            // returns an empty list.
            if (histories != null && histories.Count > policy.PasswordReuseHistory)
            {
                return histories.GetRange(0, policy.PasswordReuseHistory);
            }
            else
            {
                return histories;
            }
        }

        public static List<DbOperator> GetOperatorsLinkedToPolicy(int PolicyID)
        {
            // Selects operators whose permission profile uses the given policy. Offline it reads
            // the local database; online it reads the server, falling back to the local database
            // on any error.
            string query = $"SELECT * FROM operators WHERE permission_profile_id in (SELECT ID FROM permission_profiles WHERE password_policy_id = {PolicyID})";
            var histories = new List<DbOperator>();

            if (Globals.Offline)
            {
                histories.AddRange(LocalDB.SelectObjectArray<DbOperator>(query));
            }
            else
            {
                try
                {
                    var dataTable = Globals.SelectDataTable(query);

                    foreach (var row in dataTable.Rows)
                    {
                        var obj = LocalDBClassBase.ConvertDataRow<DbOperator>((System.Data.DataRow)row);
                        histories.Add(obj);
                    }
                }
                catch
                {
                    //If connection to server is not available (local connection), retrieve objects from local db
                    histories.AddRange(LocalDB.SelectObjectArray<DbOperator>(query));
                }
            }

            return histories;
        }

        public static bool UsingAlphanumericOperatorCodes()
        {
            // The answer is cached in a nullable field after the first call. It is true only when
            // the operators table's CODE column has the String type. A missing table structure or
            // a missing CODE column gives false.
            if (_usingAlphanumericOperatorCodes == null)
            {
                TableStructure ts = Globals.Offline ? LocalDB.GetTableStucture("operators") : Globals.GetTableStructure("operators");
                if (ts == null)
                {
                    _usingAlphanumericOperatorCodes = false;
                }
                else
                {
                    _usingAlphanumericOperatorCodes = ts["CODE"]?.Type == FieldTypes.String;
                }
            }
            return (bool)_usingAlphanumericOperatorCodes;
        }

        /// <summary>
        /// The results are discarded, so the calls matter only because each passes a literal
        /// message text to Trl.T.
        /// </summary>
        private void FakeMessages()
        {
            // Needed for Translation
            Trl.T("License is expired");
            Trl.T("Code A is not valid");
            Trl.T("Code B is not valid");
            Trl.T("Code C is not valid");
            Trl.T("There are too many tills configured in the system");
            Trl.T("There are too many vending machines configured in the system");
            Trl.T("QUAVORIX License is not valid!\n{0}.\nThe program is now running in read-only mode.", "");
            Trl.T("License error");
            Trl.T("License is valid");
            Trl.T("Licensed to: {0}");
            Trl.T("License is not valid, program modifications enabled for {0} days");
            Trl.T("There are too many loaders configured in the system");
            Trl.T("There are too many wireless terminals configured in the system");
            Trl.T("Unlicensed hotel interface found");
            Trl.T("Unlicensed real-time stock control plugin found");
            Trl.T("The license is for a single site, but more than one shop found in the database");
            Trl.T("There are too many monitors configured in the system");
            Trl.T("There are too many EFT terminals enabled in the system");
            Trl.T("There are too many fingerprint terminals enabled in the system");
            Trl.T("The license is not valid for this version of the software");
            Trl.T("There are too many tills with enabled the ticket restaurant manager in the system");
            Trl.T("The license is to be used on a demo system, but this machine is not enabled");
            Trl.T("Server service version is too old, unable to check license status");
            Trl.T("The plugin\n{0}\nis subject to license, but the current license does not include it. The plugin will be unloaded.");
            Trl.T("There are too many card info terminals configured in the system");
            Trl.T("The multi-country flag is activated but it's not licensed, the functionality be forcibly disabled");
            Trl.T("The plugin\n{0}\nis subject to license, but the current license does not include it.\nIt will be temporarly enabled but it has to be included in the final license.");
            Trl.T("The franchising details are not coherent with the total number of\nlicensed Admin modules");
            Trl.T("License has been DISABLED");
            Trl.T("There are too many self ordering configured in the system");
        }

        private void mainForm_ChangeLanguage()
        {
            // The SQL language macros are refreshed before the main form is rebuilt at its current
            // bounds. Every open FormBase child is then cleared and re-translated, and the help
            // file is switched to the operator language. Stock stand-alone mode uses its own help
            // file name.
            RefreshLanguageMacro(false);
            CreateMainForm(mainForm.DesktopBounds);
            ConfigParameters.SetupUserParameters(mainForm.rcMain);
            mainForm.Translate();
            if (mainForm.MdiChildren.Length > 0)
            {
                foreach (var innerForm in mainForm.MdiChildren)
                {
                    if (innerForm is FormBase)
                    {
                        ((FormBase)innerForm).ActionClear();
                        ((FormBase)innerForm).Translate();
                        innerForm.Refresh();
                    }
                }
            }
            mainForm.backstageViewControl.Refresh();
            Globals.HelpFile = $"QUAVORIX.Admin.{Trl.GetOperatorLanguage()}.chm";
            if (IsStockStandAlone)
                Globals.HelpFile = $"QUAVORIX.Stock.Standalone.{Trl.GetOperatorLanguage()}.chm";
            mainForm.SetMenuVisibility();
            mainForm.SetStatusBar(Globals.Operator["description"].ToString(), (Globals.AuthenticatedUserUsername), ConnectionParameter.Description, Trl.OperatorLanguageID);
            InitializeCountriesCodes();
            SetEnvironmentVariables();
        }

        private void RefreshLanguageMacro(bool forceMultiLanguageDisabled)
        {
            // With multi-language forced off, CurrentLanguageID is set to the main language and
            // MainLanguageID to "-1". For example, with main language 1 and current language 3,
            // the normal values are "3" and "1", and the forced values are "1" and "-1".
            DbHelper.SqlParser.AddMacro("CurrentLanguageID", forceMultiLanguageDisabled ? Globals.MainMultilanguageLanguageID.ToString() : Globals.CurrentMultilanguageLanguageID.ToString());
            DbHelper.SqlParser.AddMacro("MainLanguageID", forceMultiLanguageDisabled ? "-1" : Globals.MainMultilanguageLanguageID.ToString());
        }

        private static void SetMenuVisibility(MainForm form)
        {
            form.UpdateLicenseStatusIcon();

            // Copies LicenseValid into the non-public static field "licenseValid" of
            // Components.Globals through reflection. Nothing is written if no such field exists.
            // The menus are then rebuilt by the form and by PM.
            System.Reflection.FieldInfo licenseValidHack = typeof(Components.Globals).GetField("licenseValid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (licenseValidHack != null)
                licenseValidHack.SetValue(null, LicenseValid);

            form.SetMenuVisibility();
            PM.SetMenuVisibilitiy(form);
        }

        private static void ShowError(System.Windows.Forms.Control owner, string message, string title)
        {
            // Any exception from the message box is swallowed, so the close paths that call this
            // still reach Close().
            try
            {
                QUAVORIXMessageBox.Show(owner, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch
            {
            }
        }

        private static bool ShowQuestion(System.Windows.Forms.Control owner, string message, string title)
        {
            try
            {
                // Returns true only when Yes is chosen. A failure to show the dialog counts as No.
                return QUAVORIXMessageBox.Show(owner, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
            }
            catch
            {
                return false;
            }
        }
    }
}
