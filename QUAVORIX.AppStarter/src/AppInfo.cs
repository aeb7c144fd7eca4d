using System;
using QUAVORIX.Update.Components;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// The program the AppStarter launches. A configured program supports the backup taken before
    /// updates and its restore; the empty placeholder used before the config is read does not.
    /// </summary>
    public class AppInfo : IAppInfo
    {
        public AppInfo(string exeName)
        {
            ExeName = exeName ?? "";
        }

        public string ExeName { get; }

        public Boolean SupportBackup
        {
            get { return !String.IsNullOrWhiteSpace(ExeName); }
        }
    }
}
