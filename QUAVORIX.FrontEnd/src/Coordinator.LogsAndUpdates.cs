using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Windows;
using System.Management;
using System.Collections.Generic;
using System.Linq;

using WinForms = System.Windows.Forms;
using Trace = QUAVORIX.Debug.Trace;

using QUAVORIX.Win32Api;

using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Messaging;

namespace QUAVORIX.FrontEnd
{
    public partial class Coordinator : IMessageFilter
    {
        /// <summary>
        /// Writes a process and memory snapshot to the trace at most once every 900 seconds, so it
        /// can be called often (for example from a timer) without flooding the log.
        /// </summary>
        void DumpProcessInfo()
        {
            // We check every 15 minut
            if ((DateTime.Now - lastProcessCheck).TotalSeconds > 900)
            {
                // The timestamp is reset before the snapshot is built, so the next dump is due 900
                // seconds after this one starts, not after it ends.
                lastProcessCheck = DateTime.Now;
                Process p = Process.GetCurrentProcess();
                StringBuilder logBuilder = new StringBuilder();
                logBuilder.Append("Process status\n");
                if (BL != null && BL.DB != null)
                {
                    logBuilder.AppendFormat("Shop: {0} Till: {1}\n", BL.DBM.ShopCode, BL.DB.TillCode);
                }
                // Byte counts are divided twice by 1024 to give megabytes; for example a working
                // set of 262144000 bytes is logged as 250.00M. The decimal cast keeps the fraction
                // instead of truncating to whole megabytes.
                logBuilder.AppendFormat("Physical memory usage:  {0:N}M\n", ((decimal)p.WorkingSet64 / 1024 / 1024));
                logBuilder.AppendFormat("Peak physical memory:   {0:N}M\n", ((decimal)p.PeakWorkingSet64 / 1024 / 1024));
                logBuilder.AppendFormat("Virtual memory:         {0:N}M\n", ((decimal)p.VirtualMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("Peak Virtual memory:    {0:N}M\n", ((decimal)p.PeakVirtualMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("Paged memory:           {0:N}M\n", ((decimal)p.PagedMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("Peak Paged memory:      {0:N}M\n", ((decimal)p.PeakPagedMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("NonPaged System memory: {0:N}M\n", ((decimal)p.NonpagedSystemMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("Paged System memory:    {0:N}M\n", ((decimal)p.PagedSystemMemorySize64 / 1024 / 1024));
                logBuilder.AppendFormat("Private memory:         {0:N}M\n", ((decimal)p.PrivateMemorySize64 / 1024 / 1024));
                // Passing false returns the current managed heap estimate without forcing a
                // collection, so logging does not change what it measures.
                logBuilder.AppendFormat("GC total memory         {0:N}M\n", ((decimal)GC.GetTotalMemory(false) / 1024 / 1024));
                StringBuilder gccolllog = new StringBuilder();
                gccolllog.Append("GC Collection counts: ");
                // The bound is inclusive because MaxGeneration is the index of the highest
                // generation; with MaxGeneration 2 this logs generations 0, 1 and 2.
                for (int i = 0; i <= GC.MaxGeneration; i++)
                {
                    gccolllog.AppendFormat("Generation {0}={1}, ", i, GC.CollectionCount(i));
                }
                // Drops the last character of the collection list, which is the trailing space
                // added after the final entry.
                logBuilder.Append(gccolllog.ToString(0, gccolllog.Length - 1) + "\n");
                logBuilder.AppendFormat("User Proc Time:         {0}\n", p.UserProcessorTime);
                logBuilder.AppendFormat("Privileged Proc Time:   {0}\n", p.PrivilegedProcessorTime);
                logBuilder.AppendFormat("Total Processor Time:   {0}\n", p.TotalProcessorTime);
                logBuilder.AppendFormat("Process priority:       {0}\n", p.BasePriority);
                logBuilder.AppendFormat("Process Threads:        {0}\n", p.Threads.Count);
                // How many real threads are in thread pool...
                int maxw, maxio, avaw, avaio;
                ThreadPool.GetMaxThreads(out maxw, out maxio);
                logBuilder.AppendFormat("Threadpool Max Worker:  {0}\n", maxw);
                logBuilder.AppendFormat("Threadpool Max IO:      {0}\n", maxio);
                ThreadPool.GetAvailableThreads(out avaw, out avaio);
                // The pool reports only maximum and available counts, so the number in use is the
                // difference; for example a maximum of 1023 with 1020 available logs 3 used
                // workers.
                logBuilder.AppendFormat("Threadpool Used Worker: {0}\n", maxw - avaw);
                logBuilder.AppendFormat("Threadpool Used IO:     {0}\n", maxio - avaio);
                logBuilder.AppendFormat("Handles:                {0}\n", p.HandleCount);
                logBuilder.AppendFormat("Responding:             {0}\n", p.Responding);
                Trace.Trc(logBuilder.ToString());
            }
        }

        /// <summary>
        /// Handles the screen grabber request on a connection that stays open. It does nothing if
        /// an earlier handler already set processed, and it leaves processed false when no grabber
        /// exists so a later handler can still act on the message.
        /// </summary>
        private void KeepOpenConnectionHandler(TcpClient connection, string message, ref bool processed)
        {
            if (processed == false)
            {
                if (message == "<screen-grabber/>")
                {
                    if (screenGrabber != null)
                    {
                        screenGrabber.StartSession(connection);
                        processed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the terminal version in the central database only in terminal mode, when online,
        /// when a version is known and when it differs from the last value stored, so repeated
        /// calls cost nothing once the value is stored.
        /// </summary>
        void LogTerminalVersion()
        {
            string sql;

            // Update the terminal version if online
            if (terminalMode && BL.DBM.Online &&
                TerminalManager.TerminalCEVersion != null &&
                TerminalManager.TerminalCEVersion != terminalVersionLogged)
            {
                // Single quotes in the version are doubled so the text stays inside its SQL string
                // literal.
                sql = string.Format("UPDATE ad_versions SET terminal_version='{0}' WHERE till_id={1}",
                    TerminalManager.TerminalCEVersion.Replace("'", "''"), BL.DB.Till.ID);
                try
                {
                    BL.DB.CentralDbExecuteNonQuery(sql);
                    // The logged version is remembered only after the update succeeds, so a failed
                    // attempt is retried on the next call.
                    terminalVersionLogged = TerminalManager.TerminalCEVersion;
                }
                catch (Exception ex)
                {
                    // A failed central write switches the database layer to offline instead of
                    // letting the exception escape.
                    BL.DBM.GoOffline(BL, ex, false);
                }
            }
        }

        public XmlConfigurationLog GetLogConfiguration()
        {
            return configurationLogger;
        }

        /// <summary>
        /// Builds and saves the configuration log once per run. It does nothing if it has already
        /// run or if no logger exists.
        /// </summary>
        void LogConfiguration()
        {
            if (configurationLogged) { return; }
            if (configurationLogger == null) { return; }

            GetSystemLog(configurationLogger);
            DM.GetPeripheralsLog(configurationLogger);
            GetAssembliesLog(configurationLogger);

            // The version comes from the assembly that called this method, read from the product
            // version of its file.
            string programVersion = FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location).ProductVersion;

            BL.DB.SaveConfigurationLog(configurationLogger.CloseAndGetArray(), programVersion);
            // The flag is set only after the save returns, so if the save throws, the next call
            // builds and saves the log again.
            configurationLogged = true;
        }

        /// <summary>
        /// Returns the first non-empty, trimmed value of the property across all instances of the
        /// WMI class. It returns an empty string if no instance has a usable value.
        /// </summary>
        internal static string GetWMIProperty(string wmiClass, string propertyName)
        {
            string propeValue = "";
            ManagementClass wmiComputerModel = new ManagementClass(wmiClass);
            foreach (ManagementObject mo in wmiComputerModel.GetInstances())
            {
                object val;
                try
                {
                    // A missing property or a null value throws here; the empty catch skips that
                    // instance and moves on to the next one.
                    val = mo[propertyName];
                    propeValue = val.ToString().Trim();

                    if (propeValue != "")
                    {
                        break;
                    }
                }
                catch
                {
                }
            }
            return propeValue;
        }

        void GetSystemLog(XmlConfigurationLog xmlLog)
        {
            xmlLog.LogConfigurationLine("1.System", "OS Version", Environment.OSVersion.ToString());

            xmlLog.LogConfigurationLine("1.System", "CLR Version", Environment.Version.ToString(),
                new FrameworkVersion(Environment.Version.ToString()).GetReadableVersion());

            FrameworkVersion maxVer = FrameworkChecker.GetMaximumFrameworkInstalled();
            if (maxVer == null)
            {
                xmlLog.LogConfigurationLine("1.System", "Max.CLR Version", "", "Unknown version");
            }
            else
            {
                xmlLog.LogConfigurationLine("1.System", "Max.CLR Version", maxVer.VersionString,
                    maxVer.GetReadableVersion());
            }

            // HostName and IP
            string hostname = Dns.GetHostName();
            xmlLog.LogConfigurationLine("1.System", "Computer Name", System.Environment.MachineName);

            // Physical memory
            string val = Win32.GetWMIProperty("Win32_OperatingSystem", "TotalVisibleMemorySize");
            xmlLog.LogConfigurationLine("1.System", "Physical memory", val);

            // Only IPv4 and IPv6 addresses are logged, and the IPv6 loopback "::1" is left out
            // because it is the same on every machine.
            foreach (var ip in Win32.LastIpAddressChecks)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    xmlLog.LogConfigurationLine("1.System", "IP Address", ip.ToString());
                if (ip.AddressFamily == AddressFamily.InterNetworkV6 && ip.ToString() != "::1")
                    xmlLog.LogConfigurationLine("1.System", "IPv6 Address", ip.ToString());
            }

            if (!string.IsNullOrEmpty(BL.DBM.ConnectionParameter.FallbackServer))
            {
                xmlLog.LogConfigurationLine("1.System", "Fallback server", BL.DBM.ConnectionParameter.FallbackServer);
            }

            int networkPort = BL.MspNetworkPort;
            if (networkPort != 0)
            {
                xmlLog.LogConfigurationLine("1.System", "P2P Port number", networkPort.ToString());
            }

            if (BL.MspIpAddress != null)
            {
                xmlLog.LogConfigurationLine("1.System", "P2P IP address", BL.MspIpAddress.ToString());
            }

            if (appUpdater != null)
            {
                xmlLog.LogConfigurationLine("1.System", "Updater server", appUpdater.ServerUrl);
            }

            if (!String.IsNullOrEmpty(BL.DBM.ConnectionParameter.ConnectionString))
            {
                xmlLog.LogConfigurationLine("1.System", "Server connection",
                BL.DBM.ConnectionParameter.ConnectionString);
            }
        }

        void GetAssembliesLog(XmlConfigurationLog xmlLog)
        {
            foreach (AssemblyListEntry assemblyEntry in assembliesList)
            {
                xmlLog.LogConfigurationLine("3.Dependant assemblies",
                    assemblyEntry.Name, assemblyEntry.Version,
                    assemblyEntry.BuildDate.ToString());
            }
        }

        static string AssemblyLocation(Assembly assembly)
        {
            try
            {
                return assembly.Location;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// AssemblyResolve handler used when the runtime cannot find an assembly. It searches the
        /// folders of assemblies that are already loaded (outside the GAC and outside the
        /// application folder) for a matching dll. It returns null when nothing suitable is found,
        /// which lets the normal load failure happen.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Function to search other location for missed assemblies. Assemblies might be in a subfolder (like plugins)
            AssemblyName testAssembly = new System.Reflection.AssemblyName(args.Name);
            Dictionary<string, bool> examinedDirectories = new Dictionary<string, bool>();
            string appEntryDir = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory usually ends with a separator while Path.GetDirectoryName never does,
            // so the separator is removed to make the comparison below match.
            if (appEntryDir.EndsWith("\\") || appEntryDir.EndsWith("/"))
            {
                appEntryDir = appEntryDir.Substring(0, appEntryDir.Length - 1);
            }
            foreach (Assembly currAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!currAssembly.GlobalAssemblyCache) // do not consider GAC assemblies
                {
                    string currAssemblyDir = AssemblyLocation(currAssembly);
                    // Assemblies without a file location, such as dynamic ones, give an empty
                    // string and are skipped.
                    if (string.IsNullOrEmpty(currAssemblyDir))
                    {
                        continue;
                    }

                    currAssemblyDir = Path.GetDirectoryName(currAssemblyDir);
                    // Skip directory if it is the same than the application main executable
                    if (currAssemblyDir == appEntryDir) { continue; }
                    // Skip directory already examined
                    if (examinedDirectories.ContainsKey(currAssemblyDir)) { continue; }

                    string[] assemblyFiles = Directory.GetFiles(currAssemblyDir, testAssembly.Name + ".dll");

                    // Backward compatibility (if the referenced version doesn't exists, search alternative versions with compatibility checking)
                    if (assemblyFiles.Length == 0)
                    {
                        // When no file has the exact name, any file whose name starts with the
                        // assembly name is tried, for example Name.v2.dll. That file is still
                        // subject to the assembly name and version checks below.
                        assemblyFiles = Directory.GetFiles(currAssemblyDir, testAssembly.Name + "*.dll");
                    }

                    try
                    {
                        // The folder is marked as examined before any load attempt, so a folder
                        // whose file fails to load is not searched again in this lookup.
                        examinedDirectories.Add(currAssemblyDir, true);
                        // A candidate is used only when exactly one file matches. Zero matches, or
                        // several ambiguous ones, move the search on to the next folder.
                        if (assemblyFiles.Length == 1)
                        {
                            if (!string.Equals(AssemblyName.GetAssemblyName(assemblyFiles[0]).Name, testAssembly.Name, StringComparison.OrdinalIgnoreCase)) { continue; }
                            Assembly assemblyFound = Assembly.LoadFile(assemblyFiles[0]);
                            if (string.IsNullOrEmpty(assemblyFound.FullName)) { continue; }

                            // Now check if the major and minor version is at least as required, or that we have a particular LOB architecture
                            AssemblyName foundAssembly = new AssemblyName(assemblyFound.FullName);
                            if (testAssembly.Version != null && foundAssembly.Version != null)
                            {
                                // Accepts a higher major version, or the same major version with
                                // an equal or higher minor version. For example, a request for 2.3
                                // accepts 2.3, 2.7 or 3.0 and rejects 2.2 or 1.9. Build and
                                // revision numbers are ignored.
                                if (testAssembly.Version.Major < foundAssembly.Version.Major ||
                                    (testAssembly.Version.Major == foundAssembly.Version.Major &&
                                     testAssembly.Version.Minor <= foundAssembly.Version.Minor))
                                {
                                    Trace.Trc("Requested assembly {0} (version {1}) LOADED from file {2} (version {3})",
                                        testAssembly.Name, testAssembly.Version, assemblyFiles[0],
                                        foundAssembly.Version);
                                    return assemblyFound;
                                }
                            }
                            else // we return the first with matching name found [ad-hoc solution for LOB's]
                            {
                                // When either side has no version, the first file with a matching
                                // name is returned without any version check.
                                return assemblyFound;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Configures the automatic updater from the ini section. An empty Url leaves the updater
        /// unconfigured.
        /// </summary>
        void ParseAutoUpdate(IniValue param)
        {
            updateServerUrl = param.ValueOf("Url", "");

            if (updateServerUrl == "")
            {
                Trace.Log("Cannot start updater, updater url not set");
                return;
            }
            if (appUpdater == null)
            {
                // The initial poll interval is applied only when the updater is first created.
                // Convert.ToInt32 throws on a non-numeric setting.
                appUpdater = new Updater(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Assembly.GetEntryAssembly().GetName().Version.ToString());

                appUpdater.InitialPollInterval = Convert.ToInt32(param.ValueOf("InitialPollInterval", "15"));
            }
            else
            {
                param.ValueOf("InitialPollInterval", "15");
            }
            appUpdater.PollInterval = Convert.ToInt32(param.ValueOf("PollInterval", "120"));
            appUpdater.ClientIdentification = param.ValueOf("ClientID", "");
            appUpdater.ProgramIdentification = "QUAVORIX_FrontEnd";

            // Do not use the IP address or the host name of the HO app server here. We need
            // to use the real alias as it is known by the updater.

            string aliasName = "";
            string hostName;
            bool useSSL;
            int port;
            // Note that if an admin.ConnectionParameter.aliasName has been set explictly, use that value instead as alias name
            if (BL.DBM.ConnectionParameter != null && BL.DBM.ConnectionParameter.ConnectionString != null)
            {
                // The alias name is parsed from the connection string. It stays empty when there
                // is no connection parameter or no connection string.
                UriHelper.NomalizeConnectionString(BL.DBM.ConnectionParameter.ConnectionString, out aliasName, out hostName, out useSSL, out port);
            }
            appUpdater.AliasName = aliasName;
            appUpdater.ServerUrl = updateServerUrl;

            appUpdater.CopySatelliteFiles = true;
            appUpdater.KeepOriginalFileCreationDate = true;

            appUpdater.TraceMessage -= appUpdater_TraceMessage;
            appUpdater.DownloadComplete -= appUpdater_DownloadComplete;
            appUpdater.NotifyPackageInformation -= appUpdater_UpdateAvailable;
            appUpdater.TraceMessage += new Updater.TraceMessageEvent(appUpdater_TraceMessage);
            appUpdater.DownloadComplete += new Updater.DownloadCompleteEvent(appUpdater_DownloadComplete);
            appUpdater.NotifyPackageInformation += new NotifyPackageInformationEvent(appUpdater_UpdateAvailable);
        }

        void appUpdater_TraceMessage(string message)
        {
            Trace.Trc(message);
        }

        void appUpdater_UpdateAvailable(PackageInformation e)
        {
            Trace.Log("A version is available on the updater server.");
            Trace.Log("  Current version: {0}", appUpdater.CurrentProgramVersion);
            Trace.Log("  Available version: {0}", appUpdater.AvailableProgramVersion);
        }

        void appUpdater_DownloadComplete(UpdateResult returnCode)
        {
            string extraInfo = "";
            string extraInfoTrl = "";

            switch (returnCode)
            {
                case UpdateResult.RestartRequired:
                    extraInfo = "Application must be restarted";
                    extraInfoTrl = Trl.T("The FrontEnd will be restarted");
                    break;
                case UpdateResult.RebootRequired:
                    extraInfo = "Windows must be rebooted";
                    extraInfoTrl = Trl.T("The till will perform a reboot");
                    break;
                case UpdateResult.Failed:
                    bool restartPoller = true;
                    appUpdater_DownloadFailed(returnCode.ToString(), ref restartPoller);
                    return;
            }

            Trace.Log("Update download complete.{0}", extraInfo);

            // Any result other than NoUpdateNeeded records the new version and stops the application
            // (its shutdown disposes the updater, so it does not poll again).
            if (returnCode != UpdateResult.UpToDate)
            {
                lastDownloadedVersion = appUpdater.AvailableProgramVersion;

                if (BL.DB.Till != null)
                {
                    BL.AuditLogManager.Log(
                        null,
                        null,
                        null,
                        LogActivityType.FrontEnd,
                        LogActivity.SoftwareVersioning,
                        "Update Status:" + returnCode.ToString() + " \n Version " + lastDownloadedVersion,
                        (BL.CurrentOperator != null ? BL.CurrentOperator.ID : null), BL.GetProductVersion());
                }

                // We don't wait till next clock to  restart
                BL.MsgWarning(Trl.T("A new version of the program was downloaded.\n{0}", extraInfoTrl), 10);
                // The update result is passed on as the process exit code, so the exit code
                // carries the numeric value of the UpdateResult.
                Environment.ExitCode = (int)returnCode;
                BL.CoordinEvent(BLogic.BLogicEvents.StopApp);
            }
        }

        void appUpdater_DownloadFailed(string ErrorMessage, ref bool restartPoller)
        {
            Trace.Log("Automatic update download failed. Error: {0}", ErrorMessage);
        }

        /// <summary>
        /// Starts a silent install of a downloaded framework file in the background. An install is
        /// not tried again once more than five attempt marker files exist next to the file.
        /// </summary>
        void appUpdater_FrameworkDownloadComplete(string frameworkFileName)
        {
            // Skip the framework installation if too many attempts done
            string f = String.Format("{0}-attempt-{1}.log", Path.GetFileName(frameworkFileName), "*");
            // The count covers all earlier attempt markers, so once six markers exist this and any
            // later call skip the setup.
            if (Directory.GetFiles(Path.GetDirectoryName(frameworkFileName), f).Length > 5)
            {
                Trace.Trc("*** Framework file {0} downloaded, but setup attempt failed too many times, skipping setup attempt ***", frameworkFileName);
                return;
            }

            // create a file named "<frameworkFile.exe>-attempt.log" to keep trace of attempts to install this framework file
            string attemptFile = Path.Combine(Path.GetDirectoryName(frameworkFileName),
                String.Format("{0}-attempt-{1}.log", Path.GetFileName(frameworkFileName), DateTime.Now.ToString("yyMMddHHmm")));
            // An empty marker file is created and closed at once; only its existence matters for
            // the count above.
            using (File.CreateText(attemptFile)) { };

            Trace.Trc("Framework file {0} downloaded, starting silent setup", frameworkFileName);
            // The file name is handed to the worker thread through a field, so InstallFramework
            // reads whatever value the field holds when it runs.
            frameworkToInstallFileName = frameworkFileName;
            ThreadPool.QueueUserWorkItem(InstallFramework);
        }

        void InstallFramework(object state)
        {
            if (frameworkToInstallFileName != null)
            {
                if (File.Exists(frameworkToInstallFileName))
                {
                    Trace.Trc("  framework setup, command line: {0} {1}", frameworkToInstallFileName, "/q /norestart");

                    // /q runs the setup without any UI and /norestart keeps it from rebooting the
                    // till. This thread does not wait for the setup to finish.
                    Process.Start(new ProcessStartInfo(frameworkToInstallFileName, "/q /norestart")
                    {
                        WorkingDirectory = Path.GetDirectoryName(frameworkToInstallFileName)
                    });
                }
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            }
            catch
            {
                Trace.TrcFull("SetCompatibleTextRenderingDefault(false) function not supported by the operating system");
            }

            try
            {
                // Keeps Windows from replacing an unresponsive window with a ghost copy. It is
                // wrapped in try because the call may not be available on every system.
                DisableProcessWindowsGhosting();
            }
            catch
            {
                Trace.TrcFull("DisableProcessWindowsGhosting function not supported by the operating system");
            }

            // Bug #3135
            string appPath = ApplicationEx.ExecutablePath.Replace("\\", "--").Replace(":", "++");

            Mutex setupMutex = null, appMutex = null;

            try
            {
                bool createdNew;
                appMutex = new Mutex(false, appPath, out createdNew);


                // The /setup switch is checked before the single-instance test, so setup can run
                // even while the till program is already running.
                foreach (string arg in args)
                {
                    if (arg.ToLower() == "/setup")
                    {
                        setupMutex = new Mutex(false, "QUAVORIX.FrontEnd.Setup");
                        System.Windows.Forms.Application.Run(new SetupForm(args));
                        return;
                    }
                }

                // If another instance already owns this path, this instance exits. The error box
                // is shown only when no setup is holding the setup mutex, so a running setup
                // starts the program without showing a message.
                if (!createdNew)
                {
                    bool setupCreatedNew;
                    setupMutex = new Mutex(false, "QUAVORIX.FrontEnd.Setup", out setupCreatedNew);
                    if (setupCreatedNew)
                    {
                        WinForms.MessageBox.Show(Trl.T("Another instance of the application {0} is already running.\nExiting now..",
                            ApplicationEx.ExecutablePath), Trl.T("Execution error"), WinForms.MessageBoxButtons.OK, WinForms.MessageBoxIcon.Error);
                    }

                    return;
                }

                Coordinator coord = new Coordinator();

                if (coord.InitializeApplication(args))
                {
                    try
                    {
                        System.Windows.Forms.Application.Run();
                    }
                    finally
                    {
                        // Carefully close the local database connection.
                        coord.BL.DB.ExecuteNonQuery("PRAGMA wal_checkpoint");
                    }
                }
            }
            finally
            {
                if (appMutex != null)
                    appMutex.Close();
                if (setupMutex != null)
                    setupMutex.Close();
            }
        }

        /// <summary>
        /// Licence checks run only when the database is online and not refreshing the local copy.
        /// Plugin validation runs in every case.
        /// </summary>
        private void ValidateApplicationAsync(object state)
        {
            if (BL.DBM.Online && !BL.DBM.RefreshingLocalDB)
            {
                string msgError;
                string additionalMsgError;
                CheckConventionResult checkResult = CheckLicense(out msgError, out additionalMsgError);
                if (checkResult != CheckConventionResult.OK)
                {
                    if (checkResult == CheckConventionResult.ErrorTerminate)
                    {
                        BL.MsgError(Trl.T("License error: {0}. Application will be terminated", msgError));
                        BL.TerminateProgram(BLogic.BLogicEvents.StopApp);
                    }
                    else
                    {
                        BL.MsgError( Trl.T("License error: {0}", msgError));
                    }
                }
                else if (!String.IsNullOrEmpty(additionalMsgError))
                {
                    // The additional licence notice is shown with int.MaxValue as its duration
                    // argument.
                    BL.MsgWarning(additionalMsgError, int.MaxValue);
                }
            }

            BL.PM.ValidatePlugins();
        }


        /// <summary>
        /// Maps the convention check result to an outcome. Codes 5 to 8 (too many tills, vending
        /// machines, loaders or wireless terminals) give ErrorTerminate. Code 11 only disables EFT
        /// terminals. Licensed plugins that the till does not cover are disabled and give
        /// ErrorContinue.
        /// </summary>
        private CheckConventionResult CheckLicense(out string msgError, out string additionalMsgError)
        {
            msgError = "";
            additionalMsgError = "";

            List<string> moduleIDs;
            string conventionId;
            int checkResult = BL.DB.CheckLicenseValidity(out moduleIDs, out conventionId);

            BLogic.IsLicenseProductive = BL.DB.IsConventionReal();

            bool checkConventionCtrlRc = true;
            switch (checkResult)
            {
                case 5:
                    msgError = Trl.T("Too many tills configured in the system");
                    checkConventionCtrlRc = false;
                    break;
                case 6:
                    msgError = Trl.T("Too many vending machines configured in the system");
                    checkConventionCtrlRc = false;
                    break;
                case 7:
                    msgError = Trl.T("Too many loaders configured in the system");
                    checkConventionCtrlRc = false;
                    break;
                case 8:
                    msgError = Trl.T("Too many wireless terminals configured in the system");
                    checkConventionCtrlRc = false;
                    break;
                case 11:
                    if (DM.EFTTerminalPresent || DM.PayAtTableTerminalPresent)
                    {
                        BL.MsgError(Trl.T("Too many EFT terminals configured in the system. EFT terminal is now disabled"));
                        DM.RemoveEFTTerminals();
                    }
                    break;
                    // Do not check for terminals too many diplayers configured - that will have free displayers anyway
            }

            CheckConventionResult returnCode = checkConventionCtrlRc ? CheckConventionResult.OK : CheckConventionResult.ErrorTerminate;

            // A negative result means the licence details could not be read, so the module check
            // is skipped and the result stays Ok.
            if (checkResult < 0)
            {
                // Really old convention or network problem
                Trace.Trc("Unable to retrieve license details, the modules check will be skipped");
            }
            else if (checkConventionCtrlRc &&
                BL.DB.Till.TillType != DbTill.Types.MobileWirelessClerk &&
                BL.DB.Till.TillType != DbTill.Types.FastTerminal &&
                // We don't verify licences for card systems because we don't if they are debit/credit card systems
                // Debit card systems will etend all plugins only in the Dutch convention system, so we will authorize all for card tills.
                BL.DB.Till.TillType != DbTill.Types.CreditSales &&
                BL.DB.Till.TillType != DbTill.Types.DebitSales)
            {
                // Check for modules authorised for the till
                Trace.Trc("Module check in progress, current active modules: {0}", moduleIDs.Count);

                bool eftIsDeclared = false;
                foreach (string id in moduleIDs)
                {
                    if (id == "eft")
                    {
                        eftIsDeclared = true;
                        break;
                    }
                }
                if (DM.EFTTerminalPresent || DM.PayAtTableTerminalPresent)
                {
                    if (!eftIsDeclared)
                    {
                        BL.MsgError(Trl.T("EFT terminal is attached to the till, but is has not been\npre-declared through the Admin.\nEFT terminal is now disabled"), 180);
                        DM.RemoveEFTTerminals();
                    }
                }

                string pluginLolsDescription = "";
                // Walks the plugins backwards so that, if disabling one drops it from
                // ActivePlugins, the indexes still to be visited do not change.
                for (int i = BL.PM.ActivePlugins.Count - 1; i >= 0; i--)
                {
                    ILicensedFrontEndPlugin lplugin = BL.PM.ActivePlugins[i].Interface as ILicensedFrontEndPlugin;
                    if (lplugin != null)
                    {
                        bool moduleFound = false;
                        foreach (string id in moduleIDs)
                        {
                            if (id == lplugin.ModuleID)
                            {
                                moduleFound = true;
                                break;
                            }
                        }

                        // Now we know it is a plugin filed to be subject to license
                        // but no license for this till can be found - we are going to disable it
                        if (!moduleFound)
                        {
                            if (!string.IsNullOrEmpty(pluginLolsDescription))
                            {
                                pluginLolsDescription += "\n";
                            }
                            pluginLolsDescription += lplugin.ModuleDescription;
                            BL.PM.DisableLicensedPlugin(lplugin.ModuleID);
                            // A missing plugin licence is reported, but it does not end the
                            // program, unlike the till count errors above.
                            returnCode = CheckConventionResult.ErrorContinue;
                        }
                        else
                        {
                            Trace.Log("Plugin {0} license found for the till", lplugin.ModuleDescription);
                        }
                    }
                }

                // Plugins license problem is not a convention error
                if (!string.IsNullOrEmpty(pluginLolsDescription))
                {
                    msgError = Trl.T("Following plugins are subject to license\n but are not enabled for this till and will be disabled:\n{0}", pluginLolsDescription);
                }
            }

            return returnCode;
        }

        private KeyData OpenPopupLayer(PopupLayerParameters param)
        {
            // Notify plugins of event if needed
            if (BL.PM.BeforeOpenPopupLayer(param))
            {
                Trace.TrcFull("Popup layer with id={0} didn't open because of abort set by plugin", param.LayerID);
                return null;
            }

            if (terminalMode)
            {
                DbPopupLayer dbLay = BL.DB.GetPopupLayerByID(param.LayerID);
                if (dbLay == null)
                {
                    BL.MsgError(Trl.T("The popup layer with id={0} not found!", param.LayerID));
                    return null;
                }

                Trace.Trc("Open the popup layer Code={0} Description={1}", dbLay.Code, dbLay.Description);

                // A layer is built from the database only the first time it is opened. After that,
                // only its data is refreshed against the current layer record.
                if (!terminalPopupForm.IsLayerDefined(param.LayerID))
                {

                    DbEnhancedKey[] dbEnhKey;
                    DbTillInfoText[] dbInfoTxt;
                    DbTillGraphicControl[] dbGraphic;

                    if (!BL.DB.GetPopupLayerData(dbLay, param.Modal, out dbEnhKey, out dbInfoTxt, out dbGraphic))
                    {
                        return null;
                    }

                    // Get all text data for PopupLayerAddField
                    DbInfoTextDetail[] dbInfoText = BL.DB.GetAvailableInfoTexts();

                    // Query popup layer parameters
                    DbPopupLayerParameter layerParam = BL.DB.GetPopupLayerParameters(dbLay.ID);

                    terminalPopupForm.SetupLayer(dbLay, layerParam, dbEnhKey, dbInfoTxt, dbInfoText, Trl.OperatorLanguageID);
                }
                else
                {
                    BL.DB.CheckItemMultiLanguageOperator(dbLay);

                    terminalPopupForm.SetLayerData(dbLay);
                }

                return terminalPopupForm.ShowLayer(param, false);
            }
            else
            {
                PopupLayerForm form = popupForm;
                bool thisForm = false;

                DbPopupLayer dbLay = BL.DB.GetPopupLayerByID(param.LayerID);
                if (dbLay == null)
                {
                    BL.MsgError(Trl.T("The popup layer with id={0} not found!", param.LayerID));
                    return null;
                }

                Trace.Trc("Open the popup layer Code={0} Description={1}", dbLay.Code, dbLay.Description);

                if (!form.IsLayerDefined(param.LayerID))
                {
                    DbEnhancedKey[] dbEnhKey;
                    DbTillInfoText[] dbInfoTxt;
                    DbTillGraphicControl[] dbGraphic;
                    DbTillAbcArea[] dbAbcArea;

                    if (!BL.DB.GetPopupLayerData(dbLay, param.Modal, out dbEnhKey, out dbInfoTxt, out dbGraphic, out dbAbcArea))
                    {
                        return null;
                    }

                    // Get all text data for PopupLayerAddField
                    DbInfoTextDetail[] dbInfoText = BL.DB.GetAvailableInfoTexts();

                    // Query popup layer parameters
                    DbPopupLayerParameter layerParam = BL.DB.GetPopupLayerParameters(dbLay.ID);

                    form.SetupLayer(dbLay, layerParam, dbEnhKey, dbInfoTxt, dbInfoText, dbGraphic, Trl.OperatorLanguageID, dbAbcArea, param.ObjectResultImplementation);

                    // Building a new layer changes which controls receive info, so the cache is
                    // reset and the new layer is announced to the business logic.
                    ResetInfoReceiversCache();
                    BLogicEvent(BLogic.BLogicEvents.InitNewLayer, null, null);
                }
                else
                {
                    BL.DB.CheckItemMultiLanguageOperator(dbLay);
                    form.SetLayerData(dbLay);
                }

                // Set always the touchform as owner, we don't use the screen space
                if (form.Owner == null)
                    form.Owner = touchForm;

                KeyData ret = form.ShowLayer(param);

                if (thisForm)
                {
                    form.Dispose();
                }

                return ret;
            }
        }

        private bool IsPopupLayerOpen(int popupLayerID)
        {
            bool ret = iPopupLayerForm.IsLayerOpen(popupLayerID);

            // Wait for returning #3399
            // Flush the form before closing! Otherwise first key strokes into form with be lost!
            // This will work only if the required form is the top most form!
            ApplicationEx.DoEvents();

            return ret;
        }

        private void SelectTableFromScreen(bool hideOperativeButtons, bool overviewOnly)
        {
            SelectTableFromScreen(true, hideOperativeButtons, overviewOnly);
        }
    }
}
