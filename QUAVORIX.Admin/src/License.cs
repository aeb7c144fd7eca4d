/*
 * Checks the admin client's license through the front-end server and applies the result to shared
 * state, dialogs, the main form title and loaded plug-ins. CheckLicense fetches license info and a
 * validity result and copies counts, module flags and status-bar values into Admin.LicenseData. It
 * then picks one message from a first-match chain of failures and, for a valid or temporary
 * license, unloads plug-ins whose module is not licensed. CheckZMenuLicense is a smaller check for
 * a separate result type. The other server calls return NA offline and GenericError on exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using QUAVORIX.Admin.Components;
using static QUAVORIX.FrontEnd.Server.LicenseManager;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using System.Windows.Forms;
using System.IO;
using QUAVORIX.Update;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Zip;
using QUAVORIX.Admin.Server;
using QUAVORIX.FrontEnd.Server.Licensing;

namespace QUAVORIX.Admin
{
    public static class License
    {
        /// <summary>
        /// Signature shared by ShowError and ShowInformation, so either can be passed to
        /// Control.Invoke and run on the owner's UI thread when a check runs on another thread.
        /// </summary>
        private delegate void ShowMessageEvent(Control owner, string message, string title);

        public static bool CanRequestInternalLicense = false;

        /// <summary>
        /// Raised only after the connect-to-license-server question: true for Yes, false for No.
        /// Cancel leaves connect_to_ls null and raises nothing.
        /// </summary>
        public static event Action<bool> OnConnectionToLicenseServerFlagChanged;

        /// <summary>
        /// Limits the question to once per process; because it is set before the dialog opens, a
        /// Cancel answer also suppresses it even though the column stays null.
        /// </summary>
        private static bool connectionToLicenseServerQuestionAlreadyDone = false;

        /// <summary>
        /// Check the License.
        /// </summary>
        /// <param name="owner">Owner used to block other windows.</param>
        /// <param name="displayOKMessage">Displays a message if the license is OK.</param>
        public static void CheckLicense(Control owner, bool displayOKMessage, bool firstCheck)
        {
            // Offline mode skips the check entirely and leaves LicenseData as it was. Exceptions
            // raised inside the try below are logged at the end and not rethrown, so LicenseData
            // can be left partly updated.
            if (Globals.Offline)
                return;

            try
            {
                bool errActive = false;
                string errText = string.Empty;

                LicenseInfo AdminLicInfo;

                IFrontEndDbAccess fe = Admin.FrontEndServer;

                // Determino se nel DB il campo connect_to_ls è NULL o 0/1
                if (Globals.Server.SelectRecord(Globals.DbAlias, "SELECT connect_to_ls FROM system_parameters WHERE ID=0")["connect_to_ls"] == DBNull.Value)
                {
                    // non è mai stato acceso il collegamento con il Licence server. Lo chiedo?
                    if ((((int)Admin.GetPermission("admin_permissions", "LicenseDataForm")) >= 1) && (!connectionToLicenseServerQuestionAlreadyDone))
                    {
                        // Reached only when connect_to_ls is null and the user holds at least
                        // level 1 on LicenseDataForm. The chosen value is written to every
                        // system_parameters row, not just ID 0.
                        connectionToLicenseServerQuestionAlreadyDone = true;
                        DialogResult r = QUAVORIXMessageBox.Show(Trl.T("Do you want the QUAVORIX Server Service to connect to License Server to check license status?\r\n\r\nYou should answer [Yes] unless your servers cannot access internet"), Trl.T("Question"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (r == DialogResult.Yes)
                        {
                            Globals.Server.ExecuteSql(Globals.DbAlias, "UPDATE system_parameters SET connect_to_ls = 1");
                            OnConnectionToLicenseServerFlagChanged?.Invoke(true);
                        }
                        else if (r == DialogResult.No)
                        {
                            Globals.Server.ExecuteSql(Globals.DbAlias, "UPDATE system_parameters SET connect_to_ls = 0");
                            OnConnectionToLicenseServerFlagChanged?.Invoke(false);
                        }
                    }
                }

                CheckLicenseResult licenseCheck;
                CheckCurrentNumbers checkCurrentNumbers;

                try
                {
                    // Both calls go to the front-end server; CheckLicense2 also returns the counts
                    // that are stored later under the Current* keys.
                    AdminLicInfo = fe.GetLicenseInfo2(Globals.DbAlias);

                    licenseCheck = fe.CheckLicense2(Globals.DbAlias, out checkCurrentNumbers);
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    // On a remoting failure the method carries on with an empty LicenseInfo, zero
                    // counts and InvalidCodeB. errActive is set here, so the later chain cannot
                    // replace this message with the InvalidCodeB one.
                    errActive = true;
                    AdminLicInfo = new LicenseInfo();
                    checkCurrentNumbers = new CheckCurrentNumbers(0, 0, 0, 0, 0, 0, 0);
                    errText = Trl.T(GetString(31));
                    licenseCheck = CheckLicenseResult.InvalidCodeB;
                }

                // validity holds the integer value of the result enum; the licensed device counts,
                // license ID and owner that follow are copied straight from the license info.
                Admin.LicenseData["validity"] = (int)licenseCheck;
                Admin.LicenseData["LicensedFrontEndNumber"] = AdminLicInfo.LicensedFrontEndNumber;
                Admin.LicenseData["LicensedVendingNumber"] = AdminLicInfo.LicensedVendingNumber;
                Admin.LicenseData["LicensedCashLoaderNumber"] = AdminLicInfo.LicensedCashLoaderNumber;
                Admin.LicenseData["LicensedWirelessNumber"] = AdminLicInfo.LicensedWirelessNumber;
                Admin.LicenseData["LicensedKitchenMonitorNumber"] = AdminLicInfo.LicensedKitchenMonitorNumber;
                Admin.LicenseData["LicensedInfoTerminalNumber"] = AdminLicInfo.LicensedInfoTerminalNumber;
                Admin.LicenseData["license_id"] = AdminLicInfo.LicenseID;
                Admin.LicenseData["license_owner"] = AdminLicInfo.LicenseOwner;

                // icona nella statusbar
                Admin.LicenseStatusIconValues statusIconValue = Admin.LicenseStatusIconValues.Error;
                // The icon starts at Error and changes only for LicenseOK: Warning when the
                // validity date is 0 to 7 days away, otherwise Ok. For example, a date 3 days
                // ahead gives Warning with "within 3 days", while a date 10 days ahead or
                // DateTime.MinValue gives Ok.
                string statusIconHint = Trl.T("License is not valid");

                // expiry date
                if (licenseCheck == CheckLicenseResult.LicenseOK)
                {
                    DateTime vd = AdminLicInfo.ValidityDate;
                    // The cast truncates TotalDays toward zero, so a date later today counts as 0
                    // days; a past date gives a negative number and falls to the Ok branch.
                    int remainingDays = (int)vd.Subtract(DateTime.Today).TotalDays;
                    if (vd != DateTime.MinValue && (remainingDays >= 0 && remainingDays <= 7))
                    {
                        int remainingDaysToShow = (int)vd.Subtract(DateTime.Today).TotalDays;
                        if (remainingDaysToShow < 0)
                        {
                            remainingDaysToShow = 0;
                        }
                        statusIconValue = Admin.LicenseStatusIconValues.Warning;
                        statusIconHint = Trl.T("License will expire within {0} days", remainingDaysToShow);
                    }
                    else
                    {
                        statusIconValue = Admin.LicenseStatusIconValues.Ok;
                        statusIconHint = Trl.T("License is valid");
                    }
                }
                Admin.LicenseData["statusbar_license_status"] = (int)statusIconValue;
                Admin.LicenseData["statusbar_license_hint"] = statusIconHint;

                bool multiCountry = false;

                // Only three module IDs are read here, compared case-sensitively, unlike the
                // plug-in check below, which lower-cases both sides. Drink dispenser and
                // multi-country use GlobalActive and loyalty uses LicensedCount > 0; if an ID
                // repeats, the last entry wins. Keys for absent modules are not written, so
                // earlier values remain.
                foreach (LicenseInfoModule m in AdminLicInfo.ModuleDetails)
                {
                    // module drinkdispenserinterface
                    if (m.ModuleID == "drinkdispenserinterface")
                        Admin.LicenseData["ModuleDrinkDispenserActive"] = m.GlobalActive;

                    // Loyalty
                    if (m.ModuleID == "loyaltybundle")
                        Admin.LicenseData["LoyaltyBundleActive"] = (m.LicensedCount > 0);

                    // MultiCountry
                    if (m.ModuleID == "multicountry")
                    {
                        multiCountry = m.GlobalActive;
                        Admin.LicenseData["ModuleMultiCountryActive"] = m.GlobalActive;
                    }
                }

                // These are zeros after a remoting failure, set by the catch above.
                Admin.LicenseData["CurrentFrontEndNumber"] = checkCurrentNumbers.FrontEndNumber;
                Admin.LicenseData["CurrentVendingNumber"] = checkCurrentNumbers.VendingNumber;
                Admin.LicenseData["CurrentCashLoaderNumber"] = checkCurrentNumbers.CashLoaderNumber;
                Admin.LicenseData["CurrentWirelessNumber"] = checkCurrentNumbers.WirelessNumber;

                Admin.LicenseData["DemoLicense"] = (AdminLicInfo.LicenseType == LicenseTypes.Demo);
                Admin.LicenseData["InternalLicense"] = (AdminLicInfo.LicenseType == LicenseTypes.Internal);
                Admin.LicenseData["LicenseType"] = AdminLicInfo.LicenseType;

                // The checks below form a first-match chain: each runs only while errActive is
                // false, so at most one reason text survives. Results not listed, such as
                // LicenseOK, leave errActive false.
                if (!errActive && licenseCheck == CheckLicenseResult.ConnectToLicenseServerError)
                {
                    errActive = true;
                    errText = Trl.T(GetString(28));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidCodeB)
                {
                    errActive = true;
                    errText = Trl.T(GetString(1));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InternalLicenseRequiresLicenseServerConnection)
                {
                    errActive = true;
                    errText = Trl.T(GetString(37));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidCodeA)
                {
                    errActive = true;
                    errText = Trl.T(GetString(2));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidCodeC)
                {
                    errActive = true;
                    errText = Trl.T(GetString(3));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.LicenseExpired)
                {
                    errActive = true;
                    errText = Trl.T(GetString(4));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidFrontEndNumber)
                {
                    errActive = true;
                    errText = Trl.T(GetString(5));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidVendingNumber)
                {
                    errActive = true;
                    errText = Trl.T(GetString(6));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidCashLoaderNumber)
                {
                    errActive = true;
                    errText = Trl.T(GetString(20));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidWirelessNumber)
                {
                    errActive = true;
                    errText = Trl.T(GetString(21));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.InvalidLicense)
                {
                    errActive = true;
                    errText = Trl.T(GetString(25));
                }

                if (!errActive && licenseCheck == CheckLicenseResult.ModuleNotLicensed)
                {
                    errActive = true;
                    errText = Trl.T(GetString(33));
                }
                if(!errActive && licenseCheck == CheckLicenseResult.Z_MenuNotAvailable)
                {
                    errActive=true;
                    errText=Trl.T(GetString(36));
                }

                // A multi-country setup without an active multicountry module only informs the
                // user, and only on the first check; it does not set errActive. The cross-thread
                // path passes an empty title.
                if (Admin.SystemParameters != null && Admin.SystemParameters.MultiCountry && !multiCountry)
                    if (firstCheck)
                    {
                        if (owner.InvokeRequired)
                            owner.Invoke(new ShowMessageEvent(ShowInformation), owner, Trl.T(GetString(34)),"");
                        else
                            ShowInformation(owner, Trl.T(GetString(34)), Trl.T("Information"));
                    }

                // Realtime Stock
                if (!errActive && Admin.RealtimeStockPresent)
                {
                    // This check runs last and only when nothing else failed: with realtime stock
                    // present, the license also needs a true convention_activation2 entry in
                    // LicenseData, which this method never writes.
                    if (!Convert.ToBoolean(Admin.LicenseData["convention_activation2"]))
                    {
                        errActive = true;
                        errText = Trl.T(GetString(23));
                    }
                }

                // Failures are shown only on the first check. On later checks the else branch runs
                // whenever displayOKMessage is true, whatever errActive is.
                if (errActive && firstCheck)
                {
                    // The reason text is formatted into an outer template message taken from
                    // GetString.
                    errText = Trl.T(GetString(7), errText);
                    if (owner.InvokeRequired)
                        owner.Invoke(new ShowMessageEvent(ShowError), owner, errText, Trl.T("License error"));
                    else
                        ShowError(owner, errText, Trl.T(GetString(8)));
                }
                else if (displayOKMessage)
                {
                    errText = Trl.T(GetString(9));
                    if (owner.InvokeRequired)
                        owner.Invoke(new ShowMessageEvent(ShowInformation), owner, errText, "");
                    else
                        ShowInformation(owner, errText, Trl.T("Information"));
                }

                // A separate expiry reminder, not tied to the validity result: on the first check,
                // any license whose date is 0 to 7 days ahead gets an information box in addition
                // to the status-bar warning.
                DateTime validity = AdminLicInfo.ValidityDate;
                int remainingDays2 = (int)validity.Subtract(DateTime.Today).TotalDays;
                if (firstCheck && AdminLicInfo.ValidityDate != DateTime.MinValue && (remainingDays2 >= 0 && remainingDays2 <= 7))
                {
                    errText = Trl.T("License will expire in {0} days", remainingDays2);
                    if (owner.InvokeRequired)
                        owner.Invoke(new ShowMessageEvent(ShowInformation), owner, errText, "");
                    else
                        ShowInformation(owner, errText, Trl.T("Warning"));
                }

                if (licenseCheck == CheckLicenseResult.LicenseOK)
                {
                    MainForm frm = owner as MainForm;
                    if (frm != null)
                    {
                        // Applies only when owner is the MainForm. Text from one character before
                        // the first '-' onward is cut, so "Admin - Old" becomes "Admin" and
                        // repeated checks do not stack suffixes. A title without '-' only gains a
                        // trailing space before " - ".
                        string currText = frm.Text;
                        int posInd = currText.IndexOf("-");

                        if (posInd < 0)
                            currText += " ";
                        else
                            currText = currText.Substring(0, posInd - 1);

                        currText += " - " + Trl.T(GetString(10), AdminLicInfo.LicenseOwner);

                        switch (AdminLicInfo.LicenseType)
                        {
                            case LicenseTypes.Internal:
                                currText += " [INTERNAL]";
                                break;
                            case LicenseTypes.Demo:
                                currText += " [DEMO]";
                                break;
                        }

                        // frm.Invoke runs the title change and status-icon refresh on the form's
                        // UI thread whatever the calling thread, and blocks until they finish.
                        frm.Invoke(new Action(delegate
                            { frm.Text = currText; frm.UpdateLicenseStatusIcon(); }));
                    }
                }

                if (firstCheck)
                {
                    int day;
                    // Only on the first check, the server decides whether a temporary license
                    // applies, given whether the real check passed and the license's code B; day
                    // comes back for the message.
                    if (fe.CheckTemporaryLicense(Globals.DbAlias, licenseCheck == CheckLicenseResult.LicenseOK, AdminLicInfo.CodeB, out day))
                    {
                        // TemporaryLicense is set true only when the real license failed and
                        // cleared when it passed; if the server call returns false, the flag keeps
                        // its previous value. The error box appears only if a failure reason was
                        // recorded above.
                        if (licenseCheck != CheckLicenseResult.LicenseOK)
                        {
                            Admin.LicenseData["TemporaryLicense"] = true;
                            if (errActive)
                            {
                                errText = Trl.T(GetString(11), day);
                                if (owner.InvokeRequired)
                                    owner.Invoke(new ShowMessageEvent(ShowError), owner, errText, Trl.T("License error"));
                                else
                                    ShowError(owner, errText, Trl.T(GetString(8)));
                            }
                        }
                        else
                        {
                            Admin.LicenseData["TemporaryLicense"] = false;
                        }
                    }
                }

                // Plug-in enforcement runs only for a valid or temporary license; with any other
                // result, loaded plug-ins stay as they are.
                if (licenseCheck == CheckLicenseResult.LicenseOK || Admin.TemporaryLicense)
                {
                    List<string> pluginsToRemove = new List<string>();
                    // check all other modules
                    foreach (string sKey in Globals.PluginInfos.Keys)
                    {
                        Globals.PluginInfo pInfo;
                        // Plug-ins not subject to licensing are skipped. The first module whose ID
                        // matches case-insensitively decides: global modules by GlobalActive,
                        // others when ExtraNumber or LicensedCount is above zero. No match leaves
                        // the plug-in unlicensed.
                        if (Globals.PluginInfos.TryGetValue(sKey, out pInfo) && pInfo.IsSubjectToLicense)
                        {
                            bool licensed = false;
                            foreach (LicenseInfoModule m in AdminLicInfo.ModuleDetails)
                            {
                                if (m.ModuleID.ToLower() == pInfo.LicensedModuleID.ToLower())
                                {
                                    if (m.IsGlobal)
                                    {
                                        licensed = m.GlobalActive;
                                        break;
                                    }
                                    else
                                    {
                                        licensed = (m.ExtraNumber > 0 || m.LicensedCount > 0);
                                        break;
                                    }
                                }
                            }

                            // ForceModuleUnload removes a plug-in even when it is licensed,
                            // showing its own message. Under a temporary license a message is
                            // still shown, but the plug-in stays loaded.
                            if (!licensed || pInfo.ForceModuleUnload)
                            {
                                if (Admin.TemporaryLicense)
                                    errText = Trl.T(GetString(35), Path.GetFileNameWithoutExtension(pInfo.FullFileName));
                                else if (pInfo.ForceModuleUnload)
                                    errText = pInfo.ForceModuleUnloadMessage;
                                else
                                    errText = Trl.T(GetString(32), Path.GetFileNameWithoutExtension(pInfo.FullFileName));
                                if (owner.InvokeRequired)
                                    owner.Invoke(new ShowMessageEvent(ShowError), owner, errText, GetString(8));
                                else
                                    ShowError(owner, errText, Trl.T(GetString(8)));
                                if (!Admin.TemporaryLicense)
                                {
                                    // Each menu detail is undone: any item the plug-in replaced is
                                    // put back at its link first, then the plug-in's link is
                                    // removed.
                                    foreach (Globals.PluginInfoMenuDetail mi in pInfo.PluginMenuItems.Values)
                                    {
                                        if (mi.ReplacedMenuItem != null)
                                            mi.MenuBar.InsertItem(mi.FormMenuLink, mi.ReplacedMenuItem);
                                        mi.MenuBar.RemoveLink(mi.FormMenuLink);
                                    }
                                    RemovePluginEventCatchers(pInfo.RegisteredEventCatchers);
                                    // Keys are collected and removed after the loop, because
                                    // removing entries while enumerating Keys would break the
                                    // enumeration of a standard dictionary.
                                    pluginsToRemove.Add(sKey);
                                }
                            }
                        }
                    }

                    for (int zi = 0; zi < pluginsToRemove.Count; zi++)
                        Globals.PluginInfos.Remove(pluginsToRemove[zi]);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        internal static LicenseServerCallResult RefreshLicenseData()
        {
            // Offline returns NA without contacting the server, and any exception is logged and
            // mapped to GenericError. RequestInternalLicense and LoginOnAuthorizationServer follow
            // the same pattern.
            if (Globals.Offline)
                return LicenseServerCallResult.NA;

            try
            {
                return Admin.FrontEndServer.RefreshLicenseData(Globals.DbAlias);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return LicenseServerCallResult.GenericError;
            }
        }

        internal static LicenseServerCallResult RequestInternalLicense(string user, string key, SortedList<string, int> requestedModules, out string errorMessage)
        {
            // Assigned first so the out value is an empty string on the offline and exception
            // paths.
            errorMessage = "";

            if (Globals.Offline)
                return LicenseServerCallResult.NA;

            try
            {
                return Admin.FrontEndServer.RequestInternalLicense(Globals.DbAlias, user, key, requestedModules, out errorMessage);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return LicenseServerCallResult.GenericError;
            }
        }

        internal static LicenseServerCallResult LoginOnAuthorizationServer(ref SharedData.Licensing.AuthenticationLoginData loginData)
        {
            if (Globals.Offline)
                return LicenseServerCallResult.NA;

            try
            {
                // loginData is passed on by ref, so changes the server makes reach the caller.
                return Admin.FrontEndServer.LoginOnAuthorizationServer(ref loginData);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return LicenseServerCallResult.GenericError;
            }
        }

        /// <summary>
        /// Check the License.
        /// </summary>
        /// <param name="owner">Owner used to block other windows.</param>
        /// <param name="displayOKMessage">Displays a message if the license is OK.</param>
        /// <param name="firstCheck">Should be true if first call for licenses at Admin startup, false otherwise.</param>
        public static void CheckZMenuLicense(Control owner, bool displayOKMessage, bool firstCheck)
        {

            // Unlike CheckLicense, there is no offline check and no outer try. Only the server
            // call is guarded, and any exception there, including one from a null
            // Admin.SystemParameters, becomes GenericError.
            string errText = string.Empty;
            bool errActive = false;

            ZMenuLicenseData lic = new ZMenuLicenseData();

            IFrontEndDbAccess fe = Admin.FrontEndServer;

            CheckZMenuLicenseResult validity;
            try
            {
                // The flag passed to the server is true only when the configured country code is
                // 380; lic keeps its default ZMenuLicenseData if the call throws.
                validity = fe.CheckZMenuLicense(Globals.DbAlias, (int)Admin.SystemParameters.Country == 380, out lic);
            }
            catch
            {
                validity = CheckZMenuLicenseResult.GenericError;
            }

            // Six results map to fixed texts passed through Trl. Valid, GenericError and anything
            // else leave errActive false and errText empty.
            switch (validity)
            {
                case CheckZMenuLicenseResult.MissingLicense:
                    errText = Trl.T("Missing license data");
                    errActive = true;
                    break;

                case CheckZMenuLicenseResult.InvalidCodeA:
                    errText = Trl.T("Invalid code A");
                    errActive = true;
                    break;

                case CheckZMenuLicenseResult.InvalidCodeB:
                    errText = Trl.T("Invalid code B");
                    errActive = true;
                    break;

                case CheckZMenuLicenseResult.InvalidCodeC:
                    errText = Trl.T("Invalid code C");
                    errActive = true;
                    break;

                case CheckZMenuLicenseResult.ExpiredLicense:
                    errText = Trl.T("Expired license");
                    errActive = true;
                    break;

                case CheckZMenuLicenseResult.InvalidModuleActive:
                    errText = Trl.T("Invalid module active");
                    errActive = true;
                    break;
            }

            // Written to the same validity key as CheckLicense, so whichever check runs last
            // decides the stored value, which here holds a CheckZMenuLicenseResult number.
            Admin.LicenseData["validity"] = (int)validity;

            // Error and OK messages follow the same rules as in CheckLicense: errors only on the
            // first check, and the OK box whenever displayOKMessage is set and no error box is
            // shown.
            if (errActive && firstCheck)
            {
                errText = Trl.T(GetString(7), errText);
                if (owner.InvokeRequired)
                    owner.Invoke(new ShowMessageEvent(ShowError), owner, errText, Trl.T("License error"));
                else
                    ShowError(owner, errText, Trl.T(GetString(8)));
            }
            else if (displayOKMessage)
            {
                errText = Trl.T(GetString(9));
                if (owner.InvokeRequired)
                    owner.Invoke(new ShowMessageEvent(ShowInformation), owner, errText, "");
                else
                    ShowInformation(owner, errText, Trl.T("Information"));
            }

            if (validity == CheckZMenuLicenseResult.Valid && !string.IsNullOrEmpty(lic.CustomerName))
            {
                MainForm frm = owner as MainForm;
                if (frm != null)
                {
                    // Same title rebuild as in CheckLicense, but it needs a non-empty customer
                    // name, adds no license-type tag, and sets Text directly without Invoke, so
                    // this must run on the form's UI thread.
                    string currText = frm.Text;
                    int posInd = currText.IndexOf("-");

                    if (posInd < 0)
                        currText += " ";
                    else
                        currText = currText.Substring(0, posInd - 1);

                    currText += " - " + Trl.T(GetString(10), lic.CustomerName);
                    frm.Text = currText ;
                }
            }
        }

        /// <summary>
        /// Detaches a plug-in's handlers from Admin.PM by reflection. For every instance field,
        /// public or not, whose type derives directly from MulticastDelegate, each invocation-list
        /// entry whose Target is one of the given objects is removed. Field-like events keep their
        /// handlers in such fields.
        /// </summary>
        public static void RemovePluginEventCatchers(List<object> pluginEventCatchers)
        {
            FieldInfo[] pmFields = Admin.PM.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo fi in pmFields)
                if (fi.FieldType.BaseType == typeof(MulticastDelegate))
                {
                    Delegate mFunc = (Delegate)fi.GetValue(Admin.PM);
                    if (mFunc != null)
                    {
                        // GetInvocationList returns a separate array, so reassigning mFunc does
                        // not disturb the loop. Each removal is written back at once, and removing
                        // the last handler leaves the field null.
                        foreach (Delegate d in mFunc.GetInvocationList())
                        {
                            if (pluginEventCatchers.Contains(d.Target))
                            {
                                mFunc = Delegate.Remove(mFunc, d);
                                fi.SetValue(Admin.PM, mFunc);
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// These helpers show modal boxes parented to owner and are the targets wrapped in
        /// ShowMessageEvent for cross-thread calls.
        /// </summary>
        private static void ShowError(Control owner, string message, string title)
        {
            QUAVORIXMessageBox.Show(owner, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void ShowInformation(Control owner, string message, string title)
        {
            QUAVORIXMessageBox.Show(owner, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        static string GetString(int line)
        {
            Assembly quavorixAssembly = Assembly.GetCallingAssembly();
            string resourceName = "QUAVORIX.Admin.Msgs1.zip";
            string[] msgs;
            using (Stream s = quavorixAssembly.GetManifestResourceStream(resourceName))
            {
                using (ZipInputStream zipStream = new ZipInputStream(s))
                {
                    FilesArray fa = CompressionHelper.ZipStreamToFilesArray(zipStream);
                    if (fa.FilesCount < 1)
                        throw new IOException("Cannot read resource data strings");
                    byte[] fileData = fa.GetFile(0);
                    string fileContent = System.Text.Encoding.GetEncoding(1252).GetString(fileData);
                    msgs = fileContent.Split('\n');
                }
            }
            if (msgs.Length >= line)
                return msgs[line - 1].Replace("\r", "").Replace("\\n", "\n");
            else
                return "";
        }
    }
}
