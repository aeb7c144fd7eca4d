using System;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// A CLR or .NET Framework version as text (for example "4.0.30319.42000") with the framework
    /// release it stands for in words.
    /// </summary>
    public class FrameworkVersion
    {
        public string VersionString { get; }

        public FrameworkVersion(string versionString)
        {
            VersionString = versionString ?? "";
        }

        /// <summary>
        /// The framework release: CLR 2.0 serves 2.0 to 3.5, CLR 4.0.30319 serves 4.0 to 4.5 and, from
        /// revision 42000 on, 4.6 and later; a framework version reads as its major.minor.
        /// </summary>
        public string GetReadableVersion()
        {
            Version v;
            if (!Version.TryParse(VersionString, out v))
                return "Unknown version";
            if (v.Major == 2 && v.Minor == 0)
                return ".NET Framework 2.0 - 3.5";
            if (v.Major == 4 && v.Minor == 0 && v.Build == 30319)
                return v.Revision >= 42000 ? ".NET Framework 4.6 or later" : ".NET Framework 4.0 - 4.5";
            return ".NET Framework " + v.ToString(2);
        }
    }
}
