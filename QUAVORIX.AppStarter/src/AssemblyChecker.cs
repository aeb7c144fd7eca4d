using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using QUAVORIX.Utilities;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// Checks the program before it is started: its product version against versioninfo.config,
    /// and the assemblies it references against those beside it or in the framework.
    /// </summary>
    public static class AssemblyChecker
    {
        public class AssemblyInfo
        {
            public string Name;
            public Version RequiredVersion;
            public string Problem;

            public override string ToString()
            {
                return String.Format("{0} {1}: {2}", Name, RequiredVersion, Problem);
            }
        }

        /// <summary>
        /// The product version of the file (or its assembly version when it has none) must match
        /// the configured version in the fields the configuration gives, and the release-candidate
        /// number must match rcNum. foundVersion and foundRc (-1 for none) tell what was found.
        /// </summary>
        public static bool CheckMainAssembly(string fileName, string version, int rcNum, out string foundVersion, out int foundRc)
        {
            foundVersion = "";
            foundRc = -1;
            try
            {
                string productVersion = FileVersionInfo.GetVersionInfo(fileName).ProductVersion;
                QUAVORIXVersion found;
                if (!QUAVORIXVersion.TryParse(productVersion ?? "", out found))
                    found = new QUAVORIXVersion(AssemblyName.GetAssemblyName(fileName).Version);
                foundVersion = found.ToString(4, false);
                foundRc = found.IsRCVersion ? found.RC : -1;

                QUAVORIXVersion expected;
                if (!QUAVORIXVersion.TryParse(version, out expected))
                    return false;
                int fields = Math.Min(4, version.Split('.').Length);
                foundVersion = found.ToString(fields, false);
                return expected.ToString(fields, false) == foundVersion && Math.Max(0, foundRc) == Math.Max(0, rcNum);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Every assembly the program references must lie beside it in at least the referenced
        /// version, or be found in the GAC or the runtime's folder. The program's file is read into
        /// memory, so it stays free for updates.
        /// </summary>
        public static bool CheckAssemblyDependency(string fileName, string version, out List<AssemblyInfo> errors)
        {
            errors = new List<AssemblyInfo>();
            string folder = Path.GetDirectoryName(fileName);
            try
            {
                foreach (AssemblyName reference in Assembly.ReflectionOnlyLoad(File.ReadAllBytes(fileName)).GetReferencedAssemblies())
                {
                    string local = new[] { ".dll", ".exe" }.Select(e => Path.Combine(folder, reference.Name + e)).FirstOrDefault(File.Exists);
                    if (local == null)
                    {
                        if (!IsFrameworkAssembly(reference))
                            errors.Add(new AssemblyInfo { Name = reference.Name, RequiredVersion = reference.Version, Problem = "not found" });
                        continue;
                    }
                    Version localVersion = AssemblyName.GetAssemblyName(local).Version;
                    if (localVersion < reference.Version)
                        errors.Add(new AssemblyInfo { Name = reference.Name, RequiredVersion = reference.Version, Problem = "found version " + localVersion });
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                errors.Add(new AssemblyInfo { Name = Path.GetFileName(fileName), Problem = ex.Message });
            }
            Trace.Trc("Assembly check of {0} (version {1}): {2} problem(s) {3}", fileName, version, errors.Count, errors.Select(e => e.ToString()).ToTraceString(10));
            return errors.Count == 0;
        }

        private static bool IsFrameworkAssembly(AssemblyName reference)
        {
            try
            {
                Assembly assembly = Assembly.ReflectionOnlyLoad(reference.FullName);
                return assembly.GlobalAssemblyCache || Path.GetDirectoryName(assembly.Location).TrimEnd(Path.DirectorySeparatorChar)
                    .Equals(RuntimeEnvironment.GetRuntimeDirectory().TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
