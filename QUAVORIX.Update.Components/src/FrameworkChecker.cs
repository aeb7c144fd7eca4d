using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// Reads the installed .NET Framework versions from the NDP setup keys of the registry. Where
    /// the registry holds none (for example under Mono) the running CLR version stands alone.
    /// </summary>
    public static class FrameworkChecker
    {
        private const string NdpKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        private static List<Version> GetInstalledFrameworks()
        {
            var versions = new List<Version>();
            try
            {
                using (RegistryKey ndp = Registry.LocalMachine.OpenSubKey(NdpKey))
                {
                    if (ndp != null)
                    {
                        foreach (string name in ndp.GetSubKeyNames().Where(n => n.StartsWith("v")))
                        {
                            // v4 keeps its version in the Full (or Client) subkey.
                            using (RegistryKey key = ndp.OpenSubKey(name))
                            using (RegistryKey full = key?.OpenSubKey("Full") ?? key?.OpenSubKey("Client"))
                            {
                                Version v;
                                if (Version.TryParse(Convert.ToString((full ?? key)?.GetValue("Version")), out v))
                                    versions.Add(v);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (versions.Count == 0)
                versions.Add(Environment.Version);
            return versions.OrderBy(v => v).ToList();
        }

        /// <summary>
        /// The installed versions, lowest first, separated by ';' (for example "3.5.30729;4.8.4084").
        /// </summary>
        public static string GetInstalledFrameworkList()
        {
            return string.Join(";", GetInstalledFrameworks().Select(v => v.ToString(v.Build < 0 ? 2 : 3)));
        }

        /// <summary>
        /// The highest installed version, always with at least three components.
        /// </summary>
        public static Version GetFrameworkVersion()
        {
            Version v = GetInstalledFrameworks().Last();
            return new Version(v.Major, v.Minor, Math.Max(0, v.Build), Math.Max(0, v.Revision));
        }

        /// <summary>
        /// The highest installed version.
        /// </summary>
        public static FrameworkVersion GetMaximumFrameworkInstalled()
        {
            return new FrameworkVersion(GetFrameworkVersion().ToString());
        }

        /// <summary>
        /// True when a version major.minor or a later one of the same major version is installed.
        /// </summary>
        public static bool IsFrameworkVersionInstalled(int major, int minor)
        {
            return GetInstalledFrameworks().Any(v => v.Major == major && v.Minor >= minor);
        }
    }
}
