/*
 * Plain data holder for one version entry of a module as ConfigFileManager reads it: version
 * number, enabled flag, start date, copy-only-new flag, and app-starter exe name and version.
 */
using System;

namespace QUAVORIX.Update.Components
{
    public class ConfigAvailableVersion
    {
        public string ModuleID;
        public string Version;
        public bool Enabled;
        public DateTime FromDate;
        public string AppStarterExename;
        public string AppStarterVersion;
        public bool CopyOnlyNewFiles;

        /// <summary>
        /// The app-starter fields start as empty strings so callers can compare them without a null
        /// check, while ModuleID and Version stay null.
        /// </summary>
        public ConfigAvailableVersion()
        {
            AppStarterExename = "";
            AppStarterVersion = "";
        }

        public ConfigAvailableVersion(string moduleID, string version,
            bool enabled, bool copyOnlyNewFiles, DateTime fromDate, string appStarterExename, string appStarterVersion)
        {
            this.ModuleID = moduleID;
            this.Version = version;
            this.Enabled = enabled;
            this.CopyOnlyNewFiles = copyOnlyNewFiles;
            this.FromDate = fromDate;
            this.AppStarterExename = appStarterExename;
            this.AppStarterVersion = appStarterVersion;
        }
    }
}
