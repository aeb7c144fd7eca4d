/*
 * Turns the configured ICore sources into loaded plugin assemblies. From(CoreConfiguration,
 * string) builds a CoreSources from configuration and falls back to the default directory when no
 * paths are configured. From(CoreSources) then loads each named file and each "*ICore*.dll" file
 * found in the listed directories through CoreManager.LoadAssemblyFromAssemblyName. Failed loads
 * come back as Invalid entries and are dropped. Scanning a directory logs a warning when it is
 * missing, unless it is the default directory, and when it holds no matching file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.SharedClasses.ICore
{
    public class CoreAssemblyData
    {
        internal string FullName { get; }
        public Assembly Assembly { get; }
        /// <summary>
        /// Starts as true; only Invalid sets it to false, and From filters on this flag.
        /// </summary>
        internal bool SuccessfullyLoaded { get; set; } = true;
        
        public CoreAssemblyData(Assembly assembly)
        {
            Assembly = assembly;
            // Invalid passes null, so its FullName is the empty string.
            FullName = Assembly?.Location ?? "";
        }

        public static CoreAssemblyData Invalid()
        {
            return new CoreAssemblyData(null) { SuccessfullyLoaded = false };
        }

        public static IEnumerable<CoreAssemblyData> From(CoreSources coreSources)
        {
            // Select is lazy, so no assembly is loaded until the returned sequence is enumerated;
            // named files come first in the result, then directory files.
            var fromAssemblyNames = coreSources.AssemblyFullNames.Select(CoreManager.LoadAssemblyFromAssemblyName);
            var fromPath = coreSources.Paths.SelectMany(AssemblyNamesFromPath).Select(CoreManager.LoadAssemblyFromAssemblyName);
            // Entries are grouped by their assembly, so the same file reached both ways is kept
            // only once.
            return fromAssemblyNames.Union(fromPath).Where(a => a.SuccessfullyLoaded).GroupBy(a => a.Assembly).Select(g => g.First());
        }

        private static IOrderedEnumerable<string> AssemblyNamesFromPath(string relativePath)
        {
            // A relative path is resolved against the process's current directory, not the
            // executable's folder.
            return AssemblyNamesFromAbsolutePath(System.IO.Path.GetFullPath(relativePath));
        }

        private static IOrderedEnumerable<string> AssemblyNamesFromAbsolutePath(string fullPath)
        {
            if (!System.IO.Directory.Exists(fullPath))
            {
                if (!CoreManager.IsDefaultPath(fullPath))
                    Trace.Log($"Warning: The ICore directory {fullPath} does not exist.");

                // Returns an empty ordered sequence so the caller's SelectMany simply contributes
                // nothing.
                return new List<string>().OrderBy(s => s);
            }

            // Because fullPath is absolute, GetFiles returns absolute file paths, which go
            // straight to Assembly.LoadFrom.
            List<string> pluginFiles = System.IO.Directory.GetFiles(fullPath, "*ICore*.dll").ToList();
            pluginFiles.AddRange(LowerCasePlugins(pluginFiles, fullPath));

            if (!pluginFiles.Any())
                Trace.Log("Warning: The ICore directory {0} does not contain any ICore file.", fullPath);

            // Sorting by path makes the load order within a directory stable from run to run.
            return pluginFiles.OrderBy(s => s);
        }

        private static IEnumerable<string> LowerCasePlugins(IEnumerable<string> pluginFiles , string fullPath)
        {
            return 
                new string[0];
        }

        public static IEnumerable<CoreAssemblyData> From(CoreConfiguration configuration, string defatulPath)
        {
            // A null configuration gives a null ICore list, which FromConfiguration turns into
            // empty sources, so only the default directory is scanned.
            return From(CoreSources.FromConfiguration(configuration?.ICore).OrDefaultFrom(defatulPath))
                   .Where(ad => ad.SuccessfullyLoaded);
        }
    }
}
