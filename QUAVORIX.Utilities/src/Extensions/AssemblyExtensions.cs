using System.Diagnostics;
using System.Reflection;

namespace QUAVORIX.Utilities.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The assembly's version: its file version when fileVersion is set, else its
        /// informational version (which may carry an RC part), else its assembly version.
        /// </summary>
        public static QUAVORIXVersion GetVersion(this Assembly assembly, bool fileVersion)
        {
            string text = fileVersion
                ? FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion
                : assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            return !string.IsNullOrEmpty(text) && QUAVORIXVersion.TryParse(text, out var version)
                ? version
                : new QUAVORIXVersion(assembly.GetName().Version);
        }
    }
}
