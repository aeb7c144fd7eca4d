/*
 * Starts a versioned application executable from Executables\<version> and supervises it. Before
 * each start it applies staged file updates, and when the launch checks fail it rolls back to a
 * backup. Main builds an AppStarter, whose constructor reads versioninfo2.config or
 * versioninfo.config. Main then swaps staged *.tpv4_upd files into place, purges leftovers and old
 * version folders, runs a script, may install a framework, and starts the app.
 * StartApplicationAndWait acts on the child's exit code: 1 reapplies updates and restarts, 2
 * applies updates and hands off to a fresh AppStarter, 0 ends, and any other code restores from
 * UpdateCache\backup. GetApplicationConfig must be rerun whenever the config file may have been
 * replaced, because the version decides every path used afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.AppStarter
{
    public class AppStarter
    {
        /// <summary>
        /// File name from &lt;exe-name&gt;. It is joined with _appPath to form _appFileName, and it
        /// is used to rebuild _appInfo, whose SupportBackup flag decides whether backups are
        /// created and restored.
        /// </summary>
        private string _exeName = "";
        /// <summary>
        /// Placeholder until GetApplicationConfig builds a real AppInfo from _exeName; it is
        /// rebuilt on every config read.
        /// </summary>
        private IAppInfo _appInfo = new AppInfo("");
        private string _appParameters = "";
        /// <summary>
        /// Lowercased directory names taken from a ';'-separated list. OverwriteUpdatedFiles
        /// compares them with the lowercased name of each subfolder to decide whether to descend
        /// into it.
        /// </summary>
        private StringCollection _updateExcludedDirectories = new StringCollection();
        private string _currentVersion = "";
        /// <summary>
        /// Starts at -1, but every config read resets it to 0 and keeps only a positive &lt;rc&gt;
        /// value, so FullVersion adds a suffix only for real release candidates.
        /// </summary>
        private int _rcNum = -1;
        /// <summary>
        /// Number of version folders under Executables that PurgeOldVersions keeps; zero or a
        /// negative value turns purging off.
        /// </summary>
        private int _keepOldVersions = 0;

        private bool _safeMode = false;
        private bool _confirmSafeMode = false;
        /// <summary>
        /// Defaults to true, so dependency checking runs unless &lt;assembly-check&gt; is exactly
        /// "false", compared without regard to case.
        /// </summary>
        private bool _assemblyCheck = true;
        
        /// <summary>
        /// Enabled only by &lt;framework-check&gt;&lt;enabled&gt;true&lt;/enabled&gt;. Either bound
        /// may stay null, in which case that side of the range is not checked.
        /// </summary>
        private bool _frameworkCheckEnabled = false;
        private Version _minFrameworkRequired = null;
        private Version _maxFrameworkRequired = null;


        /// <summary>
        /// Suffix of a staged new file that will replace the file of the same name without the
        /// suffix.
        /// </summary>
        private const string UpdateExtension = ".tpv4_upd";
        /// <summary>
        /// Suffix given to the previous copy of a file when it is replaced, both by the update swap
        /// and by CopyDirectory.
        /// </summary>
        private const string BackupExtension = ".tpv4_bku";
        /// <summary>
        /// Suffix that RestoreBackupFiles adds to the current version's executables before copying
        /// the backup back; PurgeToBeDeletedFiles deletes these files on the next start.
        /// </summary>
        private const string TobdelExtention = ".tpv4_tbd";
        
        /// <summary>
        /// Versioned folder, Application.StartupPath\Executables\&lt;FullVersion&gt;. It is the
        /// child's working directory and the folder that backup, restore and script execution act
        /// on.
        /// </summary>
        private string _appPath = "";
        private string _appFileName = "";
        /// <summary>
        /// The single child process being supervised. Null means nothing is running, and the
        /// restore branch and the exit-code handling both test for that.
        /// </summary>
        private Process _appProcess = null;

        /// <summary>
        /// Limit passed to ToTraceString when a list of file paths is written to the trace.
        /// </summary>
        private const int TraceListCount = 10;

        /// <summary>
        /// Version string used for folder names. For example, &lt;version&gt;4.2.1&lt;/version&gt;
        /// with &lt;rc&gt;3&lt;/rc&gt; gives "4.2.1-RC3", and with no valid rc it gives "4.2.1".
        /// </summary>
        public string FullVersion
        {
            get
            {
                string ret = _currentVersion;
                if (_rcNum > 0)
                    ret += "-RC" + _rcNum;
                return ret;
            }
        }

        /// <summary>
        /// Folder for the trace files. It is taken from &lt;localfilesdirectory&gt; with
        /// environment variables expanded, and falls back to the executable's folder when that
        /// element is missing or empty.
        /// </summary>
        public string BaseFolder { get; private set; }

        /// <summary>
        /// Reads the configuration first, because the trace path depends on BaseFolder. Any failure
        /// throws, and Main catches it and shows a message box.
        /// </summary>
        public AppStarter()
        {
            if (!GetApplicationConfig())
                throw new ApplicationException("Error reading AppStarter configuration file");

            //
            // If works normally will read configuration
            // 
            Trace.TracePath = Path.Combine(BaseFolder, "AppStarterTraces");
            Trace.TraceFilePrefix = "QUAVORIX.AppStarter";
            Trace.Log("Starting AppStarter...");
        }

        /// <summary>
        /// Reads the XML config into the fields and derives _appPath and _appFileName. It returns
        /// false, after a message box, when the file or the &lt;exe-name&gt; or &lt;version&gt;
        /// element is missing. A malformed file or a non-numeric &lt;keep-old-versions&gt; throws
        /// instead. It is called again after updates and restores, so it first resets the per-read
        /// values.
        /// </summary>
        private bool GetApplicationConfig()
        {
            // Resetting here means a config that drops <rc> or <parameters> on a re-read does not
            // keep the old values. BaseFolder and the other flags are not reset.
            _rcNum = 0;
            _appParameters = "";

            // versioninfo2.config wins when both files exist; versioninfo.config is only the
            // fallback.
            string versionFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "versioninfo2.config");

            if (!File.Exists(versionFile))
                versionFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "versioninfo.config");

            if (!File.Exists(versionFile))
            {
                MessageBox.Show("Cannot find configuration file\n" + versionFile, "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            XmlDocument xmlConfig = new XmlDocument();
            xmlConfig.Load(versionFile);
            // Only the first <config> element is read, and each of its direct children is matched
            // by local name.
            XmlNode mainNode = xmlConfig.GetElementsByTagName("config")[0];

            foreach (XmlNode xmlAppConfig in mainNode)
            {
                // Matching is case-insensitive, and unknown elements are ignored without any
                // error.
                switch (xmlAppConfig.LocalName.ToLower())
                {
                    case "exe-name":
                        _exeName = xmlAppConfig.InnerText;
                        break;
                    case "parameters":
                        _appParameters= xmlAppConfig.InnerText;
                        break;
                    case "version":
                        _currentVersion = xmlAppConfig.InnerText;
                        break;
                    case "assembly-check":
                        _assemblyCheck = xmlAppConfig.InnerText.ToLower() != "false";
                        break;
                    case "framework-check":
                        {
                            // Without an <enabled> child, the whole framework-check element is
                            // ignored.
                            XmlNode enNode = xmlAppConfig.SelectSingleNode("enabled");
                            if (enNode == null)
                                break;
                            _frameworkCheckEnabled = enNode.InnerText.ToLower() == "true";
                            if (!_frameworkCheckEnabled)
                                break;

                            // A bad version string makes the Version constructor throw. The empty
                            // catch then falls through to the error message, while a clean parse
                            // leaves the switch through the break inside the try.
                            try
                            {
                                XmlNode n = xmlAppConfig.SelectSingleNode("min-version");
                                if (n != null && !string.IsNullOrWhiteSpace(n.InnerText))
                                    _minFrameworkRequired = new Version(n.InnerText);

                                n = xmlAppConfig.SelectSingleNode("max-version");
                                if (n != null && !string.IsNullOrWhiteSpace(n.InnerText))
                                    _maxFrameworkRequired = new Version(n.InnerText);

                                break;
                            }
                            catch (Exception)
                            {
                            }                            
                            MessageBox.Show("Wrong framework check configuration,\ncheck the versioninfo.config file.", "Framework check", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }

                    case "update-excluded-directories":
                        // For example, "Logs;Temp" becomes "logs" and "temp". A repeated read of
                        // the config appends to the collection rather than replacing it.
                        _updateExcludedDirectories.AddRange(xmlAppConfig.InnerText.ToLower().Split(';'));
                        break;
                    case "keep-old-versions":
                        // Convert.ToInt32 throws on a non-numeric value, and that exception
                        // propagates out of GetApplicationConfig.
                        _keepOldVersions = Convert.ToInt32(xmlAppConfig.InnerText);
                        break;
                    case "safe-mode":
                        {
                            // Each child is optional, and a missing child leaves its flag at its
                            // previous value.
                            XmlNode n = xmlAppConfig.SelectSingleNode("enabled");
                            if (n != null)
                                _safeMode = n.InnerText.ToLower() == "true";
                            n = xmlAppConfig.SelectSingleNode("ask-confirm");
                            if (n == null)
                                break;
                            _confirmSafeMode = n.InnerText.ToLower() == "true";
                            break;
                        }
                    case "rc":
                        {
                            int rcNum;
                            // A non-numeric, zero or negative value is ignored, so _rcNum keeps
                            // the 0 set at the top of the method.
                            if (!int.TryParse(xmlAppConfig.InnerText, out rcNum) || rcNum <= 0)
                                break;
                            _rcNum = rcNum;
                            break;
                        }
                    case "localfilesdirectory":
                        // For example, "%LOCALAPPDATA%\App" becomes the current user's local
                        // application data folder followed by "\App".
                        BaseFolder = System.Environment.ExpandEnvironmentVariables(xmlAppConfig.InnerText);
                        break;

                        
                }
            }
            // Built before the required-element checks, so _appInfo always matches the last
            // <exe-name> read, even an empty one.
            _appInfo = new AppInfo(_exeName);
            
            // Set only when still empty. On a re-read, a value found earlier is kept even if the
            // new config has no <localfilesdirectory>.
            if (string.IsNullOrEmpty(BaseFolder))
                BaseFolder = Path.GetDirectoryName(Application.ExecutablePath);

                if (String.IsNullOrWhiteSpace(_exeName))
                {
                    MessageBox.Show("The configuration file " + versionFile + "\ndoes not contain the element <exe-name>", "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (String.IsNullOrWhiteSpace(_currentVersion))
                {
                    MessageBox.Show("The configuration file " + versionFile + "\ndoes not contain the element <version>", "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
          
          
            // For example, a startup path of C:\App, version 4.2.1 with RC 3 and App.exe give
            // C:\App\Executables\4.2.1-RC3\App.exe.
            _appPath = System.IO.Path.Combine(Application.StartupPath, "Executables", FullVersion);
            _appFileName = System.IO.Path.Combine(_appPath, _exeName);
            return true;
        }

        /// <summary>
        /// Supervision loop. It starts the app, then every 100 ms either restores the backup once
        /// the child is gone, or blocks until the child exits and acts on its exit code. It returns
        /// after a restore, after a failed restart that asked for no restore, or once running
        /// becomes false.
        /// </summary>
        private void StartApplicationAndWait(string[] args)
        {
            bool restoreBackup;
            bool running = true;
            // The loop is also entered when the start failed but asked for a restore, so a failed
            // check can still roll back.
            if (StartAppProcess(out restoreBackup, false, args) || restoreBackup)
            {
                do
                {
                    //
                    // Wait for 100ms
                    // 
                    System.Threading.Thread.Sleep(100);

                    //
                    // Restore backup
                    // 
                    if (restoreBackup)
                    {
                        // A restore is only attempted when no child is alive, so files are never
                        // swapped under a running process.
                        if (_appProcess == null || _appProcess.HasExited)
                        {
                            Trace.Log("Restoring backup files.");
                            List<string> restoredFiles = new List<string>();
                            // When the app does not support backup, restoredFiles stays empty and
                            // the method returns without relaunching anything.
                            if(_appInfo.SupportBackup)
                                restoredFiles = RestoreBackupFiles(Path.GetDirectoryName(Application.ExecutablePath));
                            if (restoredFiles.Count > 0)
                            {

                                // The restored files include the backed-up versioninfo.config, so
                                // re-reading it switches _currentVersion and the paths back to the
                                // restored version.
                                GetApplicationConfig();

                                AppVersion version = new AppVersion(_currentVersion, _rcNum);

                                // overrideFile is true here, so the stop-update marker is
                                // rewritten with the restored version even if one already exists.
                                CreateStopUpdateFile(System.IO.Path.GetDirectoryName(Application.ExecutablePath), version, false, true);

                                // A fresh AppStarter process takes over from here; when it cannot
                                // be started, the machine is rebooted instead.
                                if (!ExecuteNewAppStarter(Path.GetDirectoryName(Application.ExecutablePath)))
                                    Win32Functions.Reboot();
                            }

                            return;
                        }
                    }

                    //
                    // Control running application
                    // 

                    if (_appProcess == null)
                        running = false;
                    else
                    {
                        // Blocks here for the child's whole lifetime. The 100 ms sleep above only
                        // spaces out the iterations between restarts.
                        _appProcess.WaitForExit();
                        Trace.Trc(string.Format("Application process exit with code {0}", _appProcess.ExitCode));
                        // Exit code 1 means: reapply updates with reboot on errors, re-read the
                        // config in case the version changed, run the script, ensure the
                        // framework, then start again.
                        if (_appProcess.ExitCode == 1) //restart the application
                        {
                            _appProcess = null;

                            Trace.Trc("Start overwrite updated files 1");
                            // rebootOnErrors is true, so any file that cannot be swapped is queued
                            // for after a reboot and the machine is restarted.
                            BackupAndOverwriteUpdatedFiles(true, Path.GetDirectoryName(Application.ExecutablePath));
                            GetApplicationConfig();
                            Trace.Trc("End overwrite updated files 1");
                            // Gives the exited process and file handles a few seconds to settle
                            // before the script and framework setup run.
                            System.Threading.Thread.Sleep(3000);
                            this.ExecuteScript();
                            // The first try uses the framework subfolder of the executable's
                            // folder. The array overload then retries that same folder and finally
                            // _appPath.
                            if (!InstallFramework(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "framework")))
                                InstallFramework(new string [] {Path.GetDirectoryName(Application.ExecutablePath)});
                           
                            // When the restart fails and no restore is requested, the method
                            // returns. When a restore is requested, the next iteration restores,
                            // because _appProcess is still null.
                            if (!StartAppProcess(out restoreBackup, false, args) && !restoreBackup)
                                return;
                        }
                        else if (_appProcess.ExitCode == 2) //update application
                        {
                            // Exit code 2 ends supervision in this process. Updates are applied,
                            // then a new AppStarter is launched to start the updated app.
                            running = false;

                            Trace.Trc("Start overwrite updated files 2");
                            BackupAndOverwriteUpdatedFiles(true, Path.GetDirectoryName(Application.ExecutablePath));
                            Trace.Trc("End overwrite updated files 2");
                            //
                            // Check if a newer version of AppStarter is present on the file system and do the following steps:
                            // If the new AppStarter is available execute it
                            // If the new AppStarter is not-available stop the update process and check for errors: for errors reboot
                            // If the new AppStarter is not-available stop the update process and no errors: do nothing
                            //
                            if (!ExecuteNewAppStarter(Path.GetDirectoryName(Application.ExecutablePath)))
                                Win32Functions.Reboot();
                        }
                        else if (_appProcess.ExitCode == 0) //normal exit
                            running = false;
                        else
                            //
                            // Exception Code:
                            // http://msdn.microsoft.com/en-us/library/aa363082%28v=vs.85%29.aspx
                            // http://msdn.microsoft.com/en-us/library/cc704588%28v=prot.10%29.aspx
                            //

                            restoreBackup = true;
                    }
                }
                while (running);
            }
        }

        /// <summary>
        /// Returns true only when a process whose name matches the executable's file name runs from
        /// exactly this path (case-insensitive) in the same session. Any exception is logged and
        /// treated as not running.
        /// </summary>
        private bool IsApplicationAlreadyRunning(string applicationPath)
        {
            Trace.TrcFull("Checking if application is already running");
            try
            {
                uint currentSessionId;
                // If the session of this process cannot be read, currentSessionId is 0 and the
                // session filter below is skipped, so processes in every session are compared.
                if (!Win32Functions.ProcessIdToSessionId(Win32Functions.GetCurrentProcessId(), out currentSessionId))
                    currentSessionId = 0;
                
                string exeFileNameWithoutExtension = Path.GetFileNameWithoutExtension(applicationPath);

                foreach (var process in Process.GetProcessesByName(exeFileNameWithoutExtension))
                {
                    uint processSessionId=0;
                    // A process is skipped only when both session ids are known and differ; a
                    // failed lookup for that process leaves it in the comparison.
                    if (currentSessionId > 0 && Win32Functions.ProcessIdToSessionId((uint) process.Id, out processSessionId))
                        if (processSessionId != currentSessionId)
                            continue;

                    var path = Win32Functions.GetProcessFilePath(process.Id);

                    // Path comparison ignores case via ToUpper, so C:\App\X.exe and c:\app\x.exe
                    // count as the same file.
                    if (path.ToUpper() == applicationPath.ToUpper())
                    {
                        Trace.Trc("{0} is already running (PID {1})",exeFileNameWithoutExtension, process.Id);
                        return true;
                    }
                        
                }
                Trace.TrcFull("Application is not running, we can start it...");
                return false;
            }
            catch (Exception ex)
            {
                Trace.TrcFull("Exception caught while checking if application is running.");
                Trace.TrcFull("Exception type: {0}\nException message: {1}.", ex.GetType(), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts QUAVORIX.AppStarter.exe from path when that file exists. It returns true once
        /// Process.Start returns, and false when the file is missing or the start throws.
        /// </summary>
        private bool ExecuteNewAppStarter(string path)
        {
            try{
                if (!File.Exists(Path.Combine(path, "QUAVORIX.AppStarter.exe")))
                    return false;
                // The file name passed to the constructor is replaced on the next line, so the
                // process started is QUAVORIX.AppStarter.exe, with path as its working directory.
                var proc = new ProcessStartInfo(_appFileName);
                proc.FileName = "QUAVORIX.AppStarter.exe";
                proc.WorkingDirectory = path;                  
                Process.Start(proc);
                return true;
            }
            catch (Exception exc){
                Trace.LogException(exc);
                return false;
            }            
        }        

        /// <summary>
        /// Runs the pre-launch checks in order: already running, own child still alive, executable
        /// present, main assembly version, framework range, and dependencies. Only then does it
        /// start the child with the built argument string. A false return with restoreBackup set to
        /// true tells the caller to roll back. In the calls shown here, backupRestored is always
        /// false.
        /// </summary>
        public bool StartAppProcess(out bool restoreBackup, bool backupRestored, string []args)
        {
            Trace.Log("Trying to start {0}", _appFileName);

            restoreBackup = false;

            // An instance started from the same path elsewhere in this session blocks the launch,
            // and no restore is requested.
            if (IsApplicationAlreadyRunning(_appFileName))
            {
                MessageBox.Show("Application " + Path.GetFileName(_appFileName) + " already running.",
                                "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The child started earlier is still alive, so it counts as started and no second copy
            // is launched.
            if (_appProcess != null && !_appProcess.HasExited)
                return true;


            if (!File.Exists(_appFileName))
            {
                MessageBox.Show("Program to be executed " + _appFileName + "\ndoes not exist",
                                "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // restoreBackup was set to false above, so this makes it true: a missing
                // executable requests a restore.
                restoreBackup = !restoreBackup;
                return false;
            }

            Trace.Trc("Checking assembly consistency");
            string verResult;
            int rcResult;
            // The version check is ignored when the configured version is "Debug". verResult and
            // rcResult carry the version found for the message, and rcResult -1 means no RC part.
            if (!AssemblyChecker.CheckMainAssembly(_appFileName, _currentVersion, _rcNum, out verResult, out rcResult) && (_currentVersion != "Debug"))
            {
                MessageBox.Show(String.Format("Application executable doesn't match with the needed version\nExpected version is '{0}'\nFound version is '{1}{2}'\nApplication startup aborted",
                                    FullVersion, verResult, rcResult == -1 ? "" : " RC" + rcResult),
                                "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Trace.Log("Main assembly check failed.");
                //
                // Main assembly check return false and there is a backup, so we desire to restore it
                //

                restoreBackup = true;
                return false;
            }

            Trace.Trc("Main assembly version is ok");

            if (_frameworkCheckEnabled)
            {
                Version detectedFramework = FrameworkChecker.GetFrameworkVersion();
                Trace.Trc("Detected .NET framework {0}", detectedFramework.ToString(3));


                // Version comparison is component-wise, so a detected 4.7.2 against a minimum of
                // 4.8 is too low.
                bool tooLow = _minFrameworkRequired != null && detectedFramework < _minFrameworkRequired;
                bool tooGreat = _maxFrameworkRequired != null && detectedFramework > _maxFrameworkRequired;
                if (tooLow || tooGreat)
                {
                    string msg;
                    if (tooLow)
                        msg = _appFileName + " requires at least .NET Framework " + _minFrameworkRequired.ToString() + " for running." +
                                    "\nThe .Net Framework version installed on this machine is " + detectedFramework.ToString(3) +
                                    ".\nThe application cannot be executed. Trying to rollback to previous version.";
                    else
                        msg = _appFileName + " requires can't run on a .NET Framework greater than " + _maxFrameworkRequired.ToString() +
                                    ".\nThe .Net Framework version installed on this machine is " + detectedFramework.ToString(3) +
                                    ".\nThe application cannot be executed. Trying to rollback to previous version.";
                    MessageBox.Show(msg, "Framework check error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Trace.Log(msg);                                
                    //
                    // Assembly check return false and there is a backup, so we desire to restore it
                    //
                    restoreBackup = true;
                    return false;
                }
            }



            // Dependency failures are listed in a modal form. The restore is requested only after
            // the user closes it.
            if (_assemblyCheck)
            {
                List<AssemblyChecker.AssemblyInfo> assemblyErrorList;
                if (!AssemblyChecker.CheckAssemblyDependency(_appFileName, _currentVersion, out assemblyErrorList))
                {
                    using (var form = new FailedVerificationForm(assemblyErrorList))
                    {
                        form.ShowDialog();
                        Trace.Log("Assembly check failed.");
                        //
                        // Assembly check return false and there is a backup, so we desire to restore it
                        //
                        restoreBackup = true;
                    }
                    return false;
                }
            }

            Trace.Trc("End check assembly dependency");

            // The child runs with _appPath as its working directory, so relative paths inside the
            // app resolve against its versioned folder.
            var startInfo = new ProcessStartInfo(_appFileName);
            startInfo.WorkingDirectory = _appPath;

            // Tells the child which AppStarter launched it: the entry assembly version and the
            // full path of this executable.
            var assemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName();
            // This appends to the field rather than a local copy. GetApplicationConfig resets it
            // before each restart in the same AppStarter run.
            _appParameters += string.Format(" /starterversion:{0} /starterfilename:\"{1}\"",
                                            assemblyName.Version, System.Windows.Forms.Application.ExecutablePath);

            //
            // Backup restored!!
            // 
            if (backupRestored)
            {
                // Appends a flag for the child, then clears restoreBackup because a restore has
                // already happened.
                _appParameters += " /disableupdate:600";
                restoreBackup = false;
            }

            //
            // Check for other arguments
            // 

            foreach (var a in args)
            {
                // An argument is quoted when it contains a space after its first character. For
                // example, my file becomes "my file", while an argument starting with a space is
                // passed as it is.
                if (a.IndexOf(" ") > 0)
                    _appParameters = _appParameters + " \"" + a + "\"";
                else
                    _appParameters = _appParameters + " " + a;
            }
            
            startInfo.Arguments = _appParameters;
            // The returned process is kept in _appProcess, which the supervision loop waits on and
            // reads the exit code from.
            _appProcess = Process.Start(startInfo);
            Trace.Trc("Application {0} started", _appFileName);

            return true;
        }

        /// <summary>
        /// Removes the batchUpdates folder beside the executable with all queued batch files. A
        /// failure is only logged, so startup goes on.
        /// </summary>
        private void RemoveUpdateBatches()
        {
            string batchUpdatesDirectory = System.IO.Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "batchUpdates");
            try
            {
                if (Directory.Exists(batchUpdatesDirectory))
                {
                    Trace.Trc("Deleting batch folders {0}", batchUpdatesDirectory);
                    Directory.Delete(batchUpdatesDirectory, true);
                }
            }
            catch (Exception x)
            {
                Trace.LogException(x);
            }
        }

        /// <summary>
        /// Tries the framework subfolder of each base folder in order and stops at the first
        /// success. If none succeeds, it falls back to _appPath itself. A null array skips straight
        /// to the fallback.
        /// </summary>
        public bool InstallFramework(string[] baseFolders)
        {
            bool ok = false;
            for (int i = 0; !ok && baseFolders != null && i < baseFolders.Length; i++)
                ok = InstallFramework( System.IO.Path.Combine(baseFolders[i], "framework"));
            if (!ok)
                ok = InstallFramework(_appPath);
            return ok;
        }
        /// <summary>
        /// Returns true when framework.tpi in frameworkPath names a version that is already
        /// installed or a setup that was started. It returns false when the descriptor or the setup
        /// file is missing, or on any exception, which is also shown to the user.
        /// </summary>
        private bool InstallFramework(string frameworkPath)
        {
            string framecworkInstallationFile = System.IO.Path.Combine(frameworkPath, "framework.tpi");
            if (!File.Exists(framecworkInstallationFile))
                return false;
            Trace.Log("Trying to install framework from {0}", framecworkInstallationFile);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(framecworkInstallationFile);
                var setupNode = doc.SelectSingleNode("framework-setup");
                var setupVersion = setupNode.SelectSingleNode("version");
                
                if (setupVersion != null)
                {
                    // The installed-version check runs only for a two-part version such as "4.8".
                    // For "4.7.2", the setup is always launched.
                    var  split = setupVersion.InnerText.Split('.');
                    if (split.Length == 2)
                    {
                        int major = Convert.ToInt32(split[0]);
                        int minor = Convert.ToInt32(split[1]);
                        if (Update.Components.FrameworkChecker.IsFrameworkVersionInstalled(major, minor))
                        {
                            Trace.Log("Framework {0} already installed.", setupVersion.InnerText);
                            return true;
                        }
                    }
                }
                // <filename> is relative to the framework folder, and <arguments> is required: a
                // missing element throws, and the catch below reports it.
                var filenameNode = setupNode.SelectSingleNode("filename");
                string setupSetupPath = System.IO.Path.Combine(frameworkPath, filenameNode.InnerText);
                if (!File.Exists(setupSetupPath))
                {
                    Trace.Log("Unable to find the framework setup file");
                    return false;
                }
                var startInfo = new ProcessStartInfo(setupSetupPath);
                startInfo.WorkingDirectory = Path.GetDirectoryName(setupSetupPath);
                string arguments = setupNode.SelectSingleNode("arguments").InnerText;
                startInfo.Arguments = arguments;

                // With <admin-credentials>, the setup runs as that user. The password goes through
                // Encryption.DecryptString and is copied into a SecureString, and UseShellExecute
                // is turned off because Process.Start accepts credentials only without the shell.
                var adminCredentialsNode = setupNode.SelectSingleNode("admin-credentials");
                XmlNode usernameNode = null;
                if (adminCredentialsNode != null)
                {
                    usernameNode = adminCredentialsNode.SelectSingleNode("username");
                    XmlNode passwordNode = adminCredentialsNode.SelectSingleNode("password");

                    string username = usernameNode.InnerText;
                    Exception exc;
                    string decryptedPassword = Encryption.DecryptString(passwordNode.InnerText, out exc);
                    SecureString secureDecryptedPassword = new SecureString();
                    foreach (char c in decryptedPassword.ToCharArray())
                        secureDecryptedPassword.AppendChar(c);

                    startInfo.Password = secureDecryptedPassword;
                    startInfo.UserName = username;
                    startInfo.UseShellExecute = false;
                }
                Trace.Log("Installing framework {0}.", setupSetupPath);
                var proc = Process.Start(startInfo);
                // A quiet install is left running; otherwise this waits for the setup to finish.
                // "/quiet" also contains "/q", so the first test covers both.
                if (!(arguments.ToLower().Contains("/q") || arguments.ToLower().Contains("/quiet")))
                    proc.WaitForExit();
                return true;
            }
            catch(Exception exc)
            {
                Trace.LogException(exc);
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Creates the parent of trgDirectory when needed, then moves srcDirectory to it.
        /// Directory.Move throws if the target already exists.
        /// </summary>
        private void MoveDirectory(string srcDirectory, string trgDirectory)
        {
            string trgDirectoryTree = Path.GetDirectoryName(trgDirectory);
            if (!Directory.Exists(trgDirectoryTree))
                Directory.CreateDirectory(trgDirectoryTree);

            Directory.Move(srcDirectory, trgDirectory);

        }

        /// <summary>
        /// Deletes the files, then each subfolder depth-first, then the emptied folder. Each
        /// listing is copied with ToList before anything is deleted from it.
        /// </summary>
        private void DeleteDirectory(string directory)
        {
            foreach (var f in Directory.EnumerateFiles(directory).ToList())
                File.Delete(f);
            foreach (var d in Directory.EnumerateDirectories(directory).ToList())
                DeleteDirectory(d);
            Directory.Delete(directory);
        }

        /// <summary>
        /// Collects the *.tpv4_upd paths in directory, and in its subfolders when recursive is set.
        /// A missing directory yields an empty list rather than an exception.
        /// </summary>
        List<string> GetUpdFileCollection(string directory, bool recursive)
        {
            if (Directory.Exists(directory))
            {
                var collection = Directory.EnumerateFiles(directory, ("*" + AppStarter.UpdateExtension)).ToList();
                if (recursive)
                {
                    foreach (var d in Directory.EnumerateDirectories(directory))
                        collection.AddRange(GetUpdFileCollection(d, recursive));
                }
                return collection;
            }
            return new List<string>();
        }
        

        /// <summary>
        /// Snapshots the current version into UpdateCache\backup\&lt;FullVersion&gt;: the top-level
        /// files of directory, the whole versioned executable folder, and the *.sqlite* files under
        /// LocalDB. Any exception is logged and stops the copy, which can leave a partial backup.
        /// </summary>
        private void CreateBackup(string directory, AppVersion currentVersion)
        {
            Trace.Trc("Bku createbackup directory:" + directory + ",  current version: " + currentVersion.FullVersion);
            try
            {
                // Records the version being backed up without overwriting an existing marker, and
                // flags it to be removed on a successful restart.
                CreateStopUpdateFile(directory, currentVersion, true, false);
                var bkDirectory = System.IO.Path.Combine(directory, "UpdateCache", "backup");
                // The old backup is wiped first, so at most one version folder exists;
                // RestoreBackupFiles refuses to restore from any other count.
                if (Directory.Exists(bkDirectory))
                    DeleteDirectory(bkDirectory);                 

                List<string> excludedExtension = new List<string>() {UpdateExtension, BackupExtension};

                var baseBkDirectory = System.IO.Path.Combine(bkDirectory, currentVersion.FullVersion);
                // Non-recursive, so only top-level files such as versioninfo.config are saved; the
                // Executables and LocalDB trees are copied by the next two calls.
                CopyDirectory(directory, baseBkDirectory, false, "*", excludedExtension);

                var subDir = System.IO.Path.Combine("Executables", currentVersion.FullVersion);
                CopyDirectory(System.IO.Path.Combine(directory, subDir), System.IO.Path.Combine(baseBkDirectory, subDir), true, "*", excludedExtension);                

                CopyDirectory(System.IO.Path.Combine(directory, "LocalDB"), System.IO.Path.Combine(baseBkDirectory, "LocalDB"), true, "*.sqlite*", excludedExtension);
            }
            catch (Exception x)
            {
                Trace.LogException(x);
            }
        }

        /// <summary>
        /// Writes UpdateCache\StopUpdate.upd with the given version and RC when no marker can be
        /// read or overrideFile is set. An existing marker is kept otherwise, and errors are only
        /// logged.
        /// </summary>
        private void CreateStopUpdateFile(string directory, AppVersion currentVersion, bool removeOnSucceededRestart = false, bool overrideFile = false)
        {
            Trace.Trc("Bku createstopupdatefile directory:" + directory + ",  current version: " + currentVersion.FullVersion);
            try
            {
                var f = new StopUpdateFile(System.IO.Path.Combine(directory, "UpdateCache", "StopUpdate.upd"));
                var data = f.Read();
                if (data == null || overrideFile)
                {
                    data =  new StopUpdateFile.StopUpdateData()
                    {
                        Version = currentVersion.Version,
                        RcNum = currentVersion.RcNum,
                        RemoveOnSucceededRestart = removeOnSucceededRestart
                    };
                    f.Write(data);                    
                }
            }
            catch (Exception x)
            {
                Trace.LogException(x);
            }
        }

        /// <summary>
        /// File plus CRC, used by CopyDirectory to skip copies whose target already matches the
        /// source.
        /// </summary>
        [DebuggerDisplay("Directory = {FileInfo.DirectoryName}, Name = {FileInfo.Name}, CRC = {CRC}")]
        internal class FileInfoExt
        {
            public FileInfo FileInfo;
            /// <summary>
            /// 0xFFFFFFFF stays as the value when the file does not exist; IsSame also checks
            /// existence, so two missing files never compare equal.
            /// </summary>
            public uint CRC = 0xFFFFFFFF;
          
            public FileInfoExt(string fileName)
            {
                FileInfo = new FileInfo(fileName);
                if (FileInfo.Exists)
                    CRC = UpdaterUtilities.FileCRC(FileInfo);                             
            }

            public bool Exists
            {
                get { return FileInfo?.Exists == true; }
            }

            /// <summary>
            /// True only when both files exist and have the same CRC, the same length and the same
            /// last-write time. Any difference, or a missing file on either side, makes the copy go
            /// ahead.
            /// </summary>
            public bool IsSame(FileInfoExt other)
            {
                if (FileInfo.Exists && other?.FileInfo.Exists == true)
                {
                    var a = CRC;
                    var b = other.CRC;

                    if (a == b)
                        if (FileInfo?.Length == other.FileInfo?.Length)
                        {
                            var s = FileInfo?.LastWriteTime;
                            var t = other.FileInfo?.LastWriteTime;
                            if (s.HasValue ^ t.HasValue)
                            {
                                return false;
                            }
                            else if (s.HasValue && t.HasValue)
                            {

                                return s == t;

                            }
                            else
                                return true;                            
                        }
                }
                return false;
            }
        }

        /// <summary>
        /// This returns the target paths actually written. Files identical to the target are
        /// skipped, and a file that fails to copy is logged, left out of the result and added to
        /// failedFiles when given.
        /// </summary>
        private List<string> CopyDirectory(string srcDirectory, string trgDirectory, bool recursive, string searchPattern, List<string> excludedExtensions, List<string> failedFiles = null)
        {
            // The target is created first, so copying an empty or filtered-out folder still
            // produces the folder.
            Trace.Trc("Bku CopyFiles from " + srcDirectory + " to " + trgDirectory);
            System.Collections.Generic.List<string> fileCopied = new System.Collections.Generic.List<string>();
            Directory.CreateDirectory(trgDirectory);
            // Extensions are matched exactly against Path.GetExtension, so X.tpv4_upd and
            // X.tpv4_bku are skipped and never copied.
            foreach (var f in Directory.EnumerateFiles(srcDirectory, searchPattern).Where(x => excludedExtensions == null || !excludedExtensions.Contains(Path.GetExtension(x))).ToList())
            {
                string trgFileFullName = System.IO.Path.Combine(trgDirectory, System.IO.Path.GetFileName(f));
                var src = new FileInfoExt(f);
                var trg = new FileInfoExt(trgFileFullName);
                if (!src.IsSame(trg))
                {
                    try
                    {
                        // The previous target is kept as X.tpv4_bku before the copy. Any older
                        // X.tpv4_bku is deleted first, because File.Move cannot overwrite.
                        string backupFileFullName = trgFileFullName + BackupExtension;
                        if (System.IO.File.Exists(backupFileFullName))
                            System.IO.File.Delete(backupFileFullName);
                        if (System.IO.File.Exists(trgFileFullName))
                            System.IO.File.Move(trgFileFullName, backupFileFullName);
                        
                        System.IO.File.Copy(f, trgFileFullName, true);

                        fileCopied.Add(trgFileFullName);
                    }
                    catch (Exception xx)
                    {
                        Trace.LogException(xx, "error copying file " + f + " to " + trgFileFullName, false);
                        failedFiles?.Add(f);
                    }
                }
            }

            // Subfolders are copied after this folder's files, and their written paths and
            // failures are added to the same result and failedFiles lists.
            if (recursive)
            {
                foreach (var dir in Directory.EnumerateDirectories(srcDirectory).ToList())
                {
                    string trgSubDirectory = System.IO.Path.Combine(trgDirectory, System.IO.Path.GetFileName(dir));
                    fileCopied.AddRange(CopyDirectory(dir, trgSubDirectory, recursive, searchPattern, excludedExtensions, failedFiles));
                }
            }
            return fileCopied;
        }

        /// <summary>
        /// When the app supports backup and staged *.tpv4_upd files exist, either at the root level
        /// or anywhere under the current versioned folder, it backs up the current version first.
        /// It then always swaps the staged files in.
        /// </summary>
        private void BackupAndOverwriteUpdatedFiles(bool rebootOnErrors, string directory)
        {
            if (_appInfo.SupportBackup)
            {
                Trace.Trc("Bku backup ando verwriteupdatedfiles from " + directory + " ");
                // Only the root level is scanned here, and the versioned folder is scanned
                // recursively below. Staged files in other subfolders do not trigger a backup but
                // are still swapped by OverwriteUpdatedFiles.
                var updFiles = GetUpdFileCollection(directory, false);
                var currentVersion = new AppVersion(_currentVersion, _rcNum);
                var appFolder = System.IO.Path.Combine(directory, "Executables", currentVersion.FullVersion);
                updFiles.AddRange(GetUpdFileCollection(appFolder, true));

                if (updFiles.Count > 0)
                {
                    Trace.Trc(string.Format("Bku found {0} upd files: {1} ", updFiles.Count, updFiles.ToTraceString(TraceListCount)));
                    CreateBackup(directory, currentVersion);
                }
            }

            Trace.Trc("Replace any modified file");
            OverwriteUpdatedFiles(rebootOnErrors, directory);
        }

        /// <summary>
        /// For each X.tpv4_upd in directory, it renames X to X.tpv4_bku and the staged file to X,
        /// then recurses into subfolders that are not excluded. A file that still fails after the
        /// retries is queued through a RunOnce batch. When rebootOnErrors is set, the machine then
        /// reboots.
        /// </summary>
        private void OverwriteUpdatedFiles(bool rebootOnErrors, string directory)
        {
            Trace.Log("Overwrite updatedfiles in {0} ({1}->{2})", directory, AppStarter.UpdateExtension, AppStarter.BackupExtension);

            bool error = false;

            foreach (var file in Directory.GetFiles(directory, ("*" + UpdateExtension)))
            {
                // For example, C:\App\lib.dll.tpv4_upd gives the original name C:\App\lib.dll and
                // the backup name C:\App\lib.dll.tpv4_bku.
                string originalFileName = file.Substring(0, file.Length - UpdateExtension.Length);
                string backupFileName = originalFileName + BackupExtension;
                bool ok = false;
                // Four attempts (i from 1 to 4), sleeping 500, 1000, 1500 and 2000 ms after the
                // failures, so up to 5 seconds when a file stays locked.
                for (int i = 1; i < 5; i++)
                {
                    try
                    {
                        // The old backup is deleted only while the original still exists. If a
                        // retry follows a half-done attempt, where the original was already
                        // renamed, the new backup is kept.
                        if (File.Exists(backupFileName) && File.Exists(originalFileName))
                            File.Delete(backupFileName);
                        if (File.Exists(originalFileName))
                            File.Move(originalFileName, backupFileName);
                        File.Move(file, originalFileName);
                        ok = true; //move done
                    }
                    catch (Exception x)
                    {
                        System.Threading.Thread.Sleep(500*i);
                        Trace.Trc("OverwriteUpdatedFiles unable to override file {0}\r\n error: {1}", originalFileName,x.Message);
                        continue;
                    }
                    break;   //go out from cycle                     
                }

                // error covers only this folder's files; each recursive call reboots on its own
                // failures when rebootOnErrors is set.
                error |= !ok;
                if (!ok)  //reboot for move back
                    UpdateFileAfterReboot(originalFileName);
            }
            
            Trace.Trc("Start overwrite updated files 3");
            // Subfolder names are lowercased before the lookup, because the excluded list was
            // lowercased when it was read.
            foreach (var dir in Directory.GetDirectories(directory))
            {
                if (!_updateExcludedDirectories.Contains(Path.GetFileName(dir).ToLower()))
                    OverwriteUpdatedFiles(rebootOnErrors, dir);
            }
            Trace.Trc("End overwrite updated files 3");
           
            if (error && rebootOnErrors)
                Win32Functions.Reboot();            
        }
        private void OverwriteUpdatedFiles(bool rebootOnErrors)
        {
            string fileName = Path.GetTempPath() + (@"QuavorixTmpUpdatedFiles.xml");
            
            Trace.Log("Overwriting updated files reading {0}", fileName);

            if (!File.Exists(fileName))
                return;

            bool error = false;
            string tmpDirectoryToDelete = "";
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileName);

                // <tmp-directory> is required; when it is missing, the exception ends the read and
                // no file is copied.
                tmpDirectoryToDelete = doc.DocumentElement.SelectSingleNode("tmp-directory").InnerText;

                foreach (XmlNode nd in doc.DocumentElement.SelectNodes("file"))
                {
                    string fSrcFile = nd.SelectSingleNode("tmp").InnerText;
                    string fTrgFile = nd.SelectSingleNode("destination").InnerText;
                    if (File.Exists(fSrcFile))
                    {
                        bool ok = false;
                        for (int i = 1; i < 5; i++)
                        {
                            // The current target is parked as <target>.tmp so File.Copy can write
                            // a new file. That .tmp is deleted afterwards, and a failure to delete
                            // it is ignored.
                            string tmpFileName = fTrgFile + ".tmp";
                            try
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(fTrgFile));
                                File.Delete(tmpFileName);
                                if (File.Exists(fTrgFile))
                                    File.Move(fTrgFile, tmpFileName);
                                File.Copy(fSrcFile, fTrgFile);
                                try
                                {
                                    File.Delete(tmpFileName);
                                }
                                catch
                                {
                                }
                                // The source is deleted only after a successful copy, so a retry
                                // or a later run still finds it.
                                File.Delete(fSrcFile);
                                ok = true;
                                break;
                            }
                            catch
                            {
                                System.Threading.Thread.Sleep(500*i);
                                continue;
                            }
                        }
                        if (!ok)
                            error = true;

                    }
                }
            }
            catch
            {
            }
            // On any failed file, the list is kept for another run, and the machine reboots only
            // when rebootOnErrors is set.
            if (error)
            {
                if (rebootOnErrors)
                    Win32Functions.Reboot();
            }
            else
            {
                System.IO.File.Delete(fileName);
                if (tmpDirectoryToDelete != "" && Directory.Exists(tmpDirectoryToDelete))
                {
                    try
                    {
                        Directory.Delete(tmpDirectoryToDelete, true);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Queues a swap for after reboot. It writes a batch file that does the same renames as
        /// OverwriteUpdatedFiles, then registers the batch under HKLM RunOnce. It returns false,
        /// after a message box, when the key cannot be created or anything throws.
        /// </summary>
        private bool UpdateFileAfterReboot(string fileName)
        {
            try
            {
                if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(fileName), "batchUpdates")))
                    Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(fileName), "batchUpdates"));
                // For example, C:\App\lib.dll gives C:\App\batchUpdates\lib.bat, and its output
                // goes to C:\App\batchUpdates\lib.log.
                string batchFileName = Path.Combine(Path.GetDirectoryName(fileName), String.Format("batchUpdates\\{0}.bat", Path.GetFileNameWithoutExtension(fileName)));
                var swr = File.CreateText(batchFileName);
                // The batch does nothing when the staged file is already gone. Otherwise it drops
                // the old backup, renames the file to its backup name, renames the staged file
                // into place, and deletes itself.
                swr.WriteLine("IF NOT EXIST \"{0}\" GOTO EOF", fileName + AppStarter.UpdateExtension);
	            swr.WriteLine("del \"{0}\"", fileName + AppStarter.BackupExtension);
	            swr.WriteLine("ren \"{0}\" \"{1}\"", fileName, Path.GetFileName(fileName + AppStarter.BackupExtension));
	            swr.WriteLine("ren \"{0}\" \"{1}\"", fileName + AppStarter.UpdateExtension, Path.GetFileName(fileName));
                swr.WriteLine("del \"{0}\"", batchFileName);
                swr.WriteLine(":EOF");
                swr.Close();
                // Writing under HKLM needs rights to change machine-wide settings; CreateSubKey
                // can also return null, which is handled below.
                var rKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\RunOnce");
                if (rKey == null)
                {
                    MessageBox.Show("Cannot create registry key for execution after reboot.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                string logFileName = Path.ChangeExtension(batchFileName, ".log");
                // The RunOnce value name includes the batch path, so each queued batch is
                // registered when several files fail.
                rKey.SetValue(@"QUAVORIX.Appstarter update " + batchFileName, "\"" + batchFileName + "\" >\"" + logFileName + "\"");
                rKey.Close();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        /// <summary>
        /// Restores the single backup folder under UpdateCache\backup into directory. The current
        /// version's executables are first renamed to *.tpv4_tbd, then the backup is copied
        /// recursively and the backup folder is deleted. It returns the target paths written. On an
        /// error the user is told, the backup is kept, and the files written so far are still
        /// returned.
        /// </summary>
        private List<string> RestoreBackupFiles(string directory)
        {
            Trace.Log("Bku restorebackupfiles from root {0}.", directory);
            var restoreFiles = new List<string>();
            try
            {
                var dir = System.IO.Path.Combine(directory, "UpdateCache", "backup");
                if (Directory.Exists(dir))
                {
                    var backups = Directory.EnumerateDirectories(dir).ToList();
                    // CreateBackup leaves exactly one version folder; zero or several make the
                    // restore ambiguous, so it is refused.
                    if (backups.Count != 1)
                        throw new Exception(String.Format("{0} backup(s) available", backups.Count));

                    var backupFolder = backups.First();

                    Trace.Log("Bku restorebackupfiles from folder {0}.", directory);

                    AppVersion currentVersion = new AppVersion(_currentVersion, _rcNum);
                    var subDir = System.IO.Path.Combine(directory, "Executables", currentVersion.FullVersion);
                    // Renaming first means the files of the failed version no longer match
                    // anything in the backup. Leftovers from that version are cleared by the next
                    // PurgeToBeDeletedFiles.
                    if (Directory.Exists(subDir))
                        AddExtension(subDir, AppStarter.TobdelExtention, true);

                    List<string> excludedExtensions = new List<string>() { UpdateExtension, BackupExtension };
                    List<string> failedFiles = new List<string>();
                    // The backup keeps the same layout as directory, so top-level files land at
                    // the root and Executables\<version> lands in its own versioned folder.
                    restoreFiles.AddRange(CopyDirectory(backupFolder, directory, true, "*", excludedExtensions, failedFiles));
                    // A file that could not be restored keeps the backup for another restore.
                    if (failedFiles.Count > 0)
                        throw new Exception(String.Format("{0} file(s) could not be restored", failedFiles.Count));
                    DeleteDirectory(backupFolder);


                    Trace.Trc(string.Format("Bku found {0} upd files: {1} ", restoreFiles.Count, restoreFiles.ToTraceString(TraceListCount)));
                }
                else
                {
                    Trace.Trc("Restorebackupfiles backup folder does not exists " + dir);
                }
            }
            catch (Exception xx)
            {
                var text = new System.Text.StringBuilder();
                text.AppendLine("Unable to restore backup.");
                text.AppendLine(xx.Message);
                System.Windows.Forms.MessageBox.Show(text.ToString(), "Unrecoverable error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Trace.LogException(xx);
            }
            return restoreFiles;
        }
        /// <summary>
        /// Appends restorExtention to each file name, replacing any file that already has the
        /// resulting name, and descends into subfolders when recursive is set.
        /// </summary>
        protected void AddExtension(string srcDirectory, string restorExtention, bool recursive)
        {
            foreach (var f in Directory.GetFiles(srcDirectory).ToList())
            {
                string tobd = f + restorExtention;
                if (File.Exists(tobd))
                    File.Delete(tobd);
                File.Move(f, tobd);
            }
            if (recursive)
            {
                foreach (var d in Directory.GetDirectories(srcDirectory).ToList())
                {
                    AddExtension(d, restorExtention, recursive);
                }
            }
        }

        /// <summary>
        /// Deletes every *.tpv4_tbd file under the executable's folder that was left by an earlier
        /// restore.
        /// </summary>
        protected void PurgeToBeDeletedFiles()
        {
            Trace.Trc("Bku purge to be deleted files");
            string srcDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            DeleteFileInDirectory(srcDirectory, TobdelExtention, true);
        }

        /// <summary>
        /// Deletes matching files, only tracing those that fail, and recurses when asked. A folder
        /// is removed only when it had matching files and is left completely empty.
        /// </summary>
        protected void DeleteFileInDirectory(string directory, string extension, bool recursive)
        {
            var lstFiles = Directory.GetFiles(directory, ("*" + extension)).ToList();
            foreach (var f in lstFiles)
            {
                try
                {
                    Trace.Trc(string.Format("Bku purge to be deleted files: found {0} files into folder {1}", lstFiles.Count, directory));
                    File.Delete(f);
                }
                catch (Exception xx)
                {
                    Trace.Trc("Bku purge unable to delete " + f+": "+ xx.Message);
                }
            }
            if (recursive)
            {
                var lstDir = Directory.GetDirectories(directory).ToList();
                foreach (var d in lstDir)
                    DeleteFileInDirectory(d, extension, recursive);
            }
            // Requiring lstFiles.Count > 0 keeps folders that were already empty, or that never
            // held marked files, from being removed.
            if (lstFiles.Count > 0 && Directory.EnumerateFileSystemEntries(directory).Count() == 0)
            {
                Directory.Delete(directory);
            }
        }

        /// <summary>
        /// Keeps the _keepOldVersions last folders in the VersionComparer order under Executables
        /// and deletes the others. The current version's folder is always skipped. Any error is
        /// logged and purging stops.
        /// </summary>
        private void PurgeOldVersions()
        {
            if (_keepOldVersions <= 0)
                return;

            try
            {
                string bkDirectory = Application.StartupPath + "\\Executables";
                List<string> purgingDirectories = new List<string>();

                if (Directory.Exists(bkDirectory))
                {
                    purgingDirectories.AddRange(Directory.GetDirectories(bkDirectory));
                    // With keep set to 2 and five version folders, the sort is followed by
                    // removing the last two entries from the list, so those two are kept and the
                    // first three are deleted.
                    if (purgingDirectories.Count > _keepOldVersions)
                    {
                        purgingDirectories.Sort(new VersionComparer());
                        purgingDirectories.RemoveRange(purgingDirectories.Count - _keepOldVersions,
                                                              _keepOldVersions);
                    }
                    else
                    {
                        purgingDirectories.Clear();
                    }
                }
                foreach (string dir in purgingDirectories)
                {
                    // The folder whose name ends with FullVersion, compared without regard to
                    // case, is spared even if the sort placed it among the folders to delete.
                    if (dir.EndsWith(FullVersion, StringComparison.CurrentCultureIgnoreCase))
                        Trace.Log("Skipping purge of folder {0} because version is still in use", dir);
                    else
                    {
                        Trace.Log("Purging program folder {0}", dir);
                        Directory.Delete(dir, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Log("Error while purging old versions.");
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Windows Forms message boxes and dialogs need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // The constructor throws if the config cannot be read, which jumps straight to the
                // error box below.
                var appStarter = new AppStarter();

                // Queued batch files are cleared at each start, before new update failures can
                // queue fresh ones.
                appStarter.RemoveUpdateBatches();
                // Keeps a first-time copy of versioninfo.config before any update can replace it.
                appStarter.CreateConfigurationBackup();

                Trace.Trc("Replace any modified file");
                // rebootOnErrors is false at startup, so a locked file is only queued for after a
                // reboot and launching continues.
                appStarter.BackupAndOverwriteUpdatedFiles(false, Path.GetDirectoryName(Application.ExecutablePath));
                // The update may have replaced versioninfo.config, so the version and paths are
                // re-read before purging and launching.
                appStarter.GetApplicationConfig();

                // Clears the renamed executables of a version that an earlier restore replaced.
                appStarter.PurgeToBeDeletedFiles();
                appStarter.PurgeOldVersions();
                appStarter.ExecuteScript();
                // Ensures the framework from the framework subfolder or from the versioned folder
                // before the checks in StartAppProcess compare the installed version.
                appStarter.InstallFramework(new string[]{Path.GetDirectoryName(Application.ExecutablePath)});
                appStarter.StartApplicationAndWait(args);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Passes the current versioned executable folder to ScriptHelper.ExecuteScript; it runs at
        /// startup and before every restart with exit code 1.
        /// </summary>
        private void ExecuteScript()
        {
            ScriptHelper.ExecuteScript(_appPath);
        }

        /// <summary>
        /// Copies versioninfo.config to versioninfo.config.tpv4_bku only when no such copy exists
        /// yet, so the first copy made is kept. Any error is ignored.
        /// </summary>
        private void CreateConfigurationBackup()
        {
            try
            {
                string backupFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "versioninfo.config") + AppStarter.BackupExtension;
                if (!File.Exists(backupFile))
                {
                    string configToBackup = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "versioninfo.config");
                    if (File.Exists(configToBackup))
                        File.Copy(configToBackup, backupFile);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
