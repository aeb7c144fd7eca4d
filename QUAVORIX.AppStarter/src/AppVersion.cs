namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// A program version as versioninfo.config gives it: the version and its release-candidate
    /// number. FullVersion names the program's folder under Executables, e.g. "4.2.1-RC3".
    /// </summary>
    public class AppVersion
    {
        public string Version { get; }
        public int RcNum { get; }

        public AppVersion(string version, int rcNum)
        {
            Version = version;
            RcNum = rcNum;
        }

        public string FullVersion
        {
            get { return RcNum > 0 ? Version + "-RC" + RcNum : Version; }
        }
    }
}
