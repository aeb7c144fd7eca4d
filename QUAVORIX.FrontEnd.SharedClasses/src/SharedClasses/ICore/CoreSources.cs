/*
 * Holds the directories and file names from which ICore assemblies are loaded. FromConfiguration
 * flattens the AssemblyList and PathList of every PluginOptions entry. OrDefaultFrom substitutes
 * the default directory only when no path is configured, and it keeps the named files either way.
 */
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.Configuration.Options;

namespace QUAVORIX.FrontEnd.SharedClasses.ICore
{
    public class CoreSources
    {
        public List<string> Paths { get; set; } = new List<string>();
        public List<string> AssemblyFullNames { get; set; } = new List<string>();

        /// <summary>
        /// Each access builds a new instance, so a caller that changes its lists cannot affect
        /// later callers.
        /// </summary>
        private static CoreSources Empty => new CoreSources();

        public static CoreSources FromConfiguration(IEnumerable<PluginOptions> options)
        {
            if (options == null || !options.Any())
                return Empty;

            return new CoreSources()
            {
                AssemblyFullNames = options.SelectMany(i => i.AssemblyList).ToList(),
                Paths = options.SelectMany(i => i.PathList).ToList()
            };
        }

        public CoreSources OrDefaultFrom(string defaultPath)
        {
            // Builds a new object instead of changing this one; the named-file list is shared with
            // the original.
            if (!Paths.Any())
                return new CoreSources()
                {
                    AssemblyFullNames = AssemblyFullNames,
                    Paths = new List<string>() { defaultPath }
                };
            return this;
        }
    }
}
