using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Microsoft.Extensions.Configuration; 
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities.IoC;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AutofacPluginAttribute : Attribute
    {
    }

    /// <summary>
    /// Wraps a loaded plugin assembly. Invalid() marks a load failure, and From(PluginSources)
    /// filters such entries out.
    /// </summary>
    public class PluginAssemblyData
    {
        public PluginAssemblyData(Assembly assembly)
        {
            Assembly = assembly;
            // A null assembly gives an empty FullName rather than throwing.
            FullName = Assembly?.Location ?? "";
        }

        internal string FullName { get; }

        internal Assembly Assembly { get; }

        private bool SuccessfullyLoaded { get; set; } = true;

        public static PluginAssemblyData Invalid()
        {
            return new PluginAssemblyData(null) { SuccessfullyLoaded = false };
        }

        public static IEnumerable<PluginAssemblyData> From(PluginSources pluginSources)
        {
            var fromConfiguration = pluginSources.AssemblyFullNames.Select(PluginManager.LoadAssemblyFromAssemblyName);
            var fromPath = pluginSources.Paths.SelectMany(AssemblyNamesFromPath).Select(PluginManager.LoadAssemblyFromFileName);
            // Entries are grouped by their assembly, so the same assembly reached both by name and by
            // path is kept only once.
            return fromConfiguration.Union(fromPath).Where(a => a.SuccessfullyLoaded).GroupBy(a => a.Assembly).Select(g => g.First());
        }

        private static IOrderedEnumerable<string> AssemblyNamesFromPath(string relativePath)
        {
            // Relative paths are resolved against the process's current directory, not the
            // executable folder.
            return AssemblyNamesFromAbsolutePath(Path.GetFullPath(relativePath));
        }

        private static IOrderedEnumerable<string> AssemblyNamesFromAbsolutePath(string fullPath)
        {
            if (!Directory.Exists(fullPath))
            {
                // A missing default folder is normal, so it is not logged. Only a configured path
                // that does not exist produces a warning.
                if (!PluginManager.IsDefaultPath(fullPath))
                {
                    Trace.Log("Warning: The plugin directory " + fullPath + " does not exist.");
                }

                return new List<string>().OrderBy(s => s);
            }

            // Only files whose names contain "Plugin" and end in ".dll" are picked up.
            var pluginFiles = Directory.GetFiles(fullPath, "*Plugin*.dll").ToList();
            pluginFiles.AddRange(LowerCasePlugins(pluginFiles, fullPath));

            if (!pluginFiles.Any())
            {
                Trace.Log("Warning: The plugin directory {0} does not contain any plugin file.", fullPath);
            }

            // Sorting gives a stable file order from run to run.
            return pluginFiles.OrderBy(s => s);
        }

        private static IEnumerable<string> LowerCasePlugins(IEnumerable<string> pluginFiles, string fullPath)
        {
            return new string[0];
        }

        public static PluginAssemblyData From(Assembly assembly)
        {
            return new PluginAssemblyData(assembly);
        }

        public static IEnumerable<PluginAssemblyData> From(CoreConfiguration configuration, string defaultPath)
        {
            return From(PluginSources.FromConfiguration(configuration?.Plugins).OrDefaultFrom(defaultPath));
        }
    }

    internal static class ListPluginsExtensions
    {
        internal static bool AlreadyContains(this List<PluginManager.PluginData> plugins, IPlugin plugin)
        {
            // Plugins are compared by the full name of their runtime type, so two instances of the
            // same class count as duplicates.
            return plugins.Any(p => p.Interface.GetType().FullName == plugin.GetType().FullName);
        }
    }

    public static class PluginsExtensions
    {
        public static bool IsQuavorixPlugin(this Type type)
        {
            // Classes marked [AutofacPlugin] are left out here because they are registered through
            // their Autofac modules instead.
            return type.IsPublic && type.IsClass && Implements<IPlugin>(type) && !IsAutofacPlugin(type);
        }

        private static bool Implements<T>(this Type type)
        {
            return typeof(T).IsAssignableFrom(type);
        }

        private static bool IsAutofacPlugin(this Type type)
        {
            return type.GetCustomAttribute(typeof(AutofacPluginAttribute)) != null;
        }
    }

    public static class PluginManagerExtensions
    {
        /// <summary>
        /// Registers QUAVORIX plugins of any kind (autofac or legacy) in the ContainerBuilder, taken from the assemblies and the paths of the plugins entries.
        /// If no path is configured, the default plugin directory is searched.
        /// </summary>
        /// <param name="configuration">Configuration holding the plugins entries.</param>
        public static ContainerBuilder RegisterPluginsFromAssemblies(this ContainerBuilder builder, IConfiguration configuration, ExecutableInfo executableInfo)
        {
            // If the "Core" section is missing, the configuration passed on is null and plugins
            // are searched only in the default plugin directory.
            var coreConfiguration = configuration.GetSection("Core")?.Get<CoreConfiguration>();
            var assemblies = PluginAssemblyData.From(coreConfiguration, executableInfo.PluginDirectory)
                                               .Select(p => p.Assembly)
                                               .ToArray();

            return builder.RegisterAllPlugins(assemblies);
        }

        /// <summary>
        /// Registers QUAVORIX plugins of any kind (autofac or legacy) on the ContainerBuilder, taken from the assemblies and the paths of the plugins entries.
        /// </summary>
        /// <param name="sources">Plugins entries to search for plugins.</param>
        public static ContainerBuilder RegisterPlugins(this ContainerBuilder builder, PluginSources sources)
        {
            var assemblies = PluginAssemblyData.From(sources)
                                               .Select(p => p.Assembly)
                                               .ToArray();
            return builder.RegisterAllPlugins(assemblies);
        }

        private static ContainerBuilder RegisterAllPlugins(this ContainerBuilder builder, Assembly[] assemblies)
        {
            // Legacy plugin types are registered first, then any Autofac modules found in the same
            // assemblies.
            return builder.RegisterLegacyPlugins(assemblies)
                          .RegisterAutofacPluginsModules(assemblies);
        }

        /// <summary>
        /// Register IAutofacPlugin autofac modules.
        /// </summary>
        /// <param name="assemblies">Assemblies to search for <see cref="IAutofacPlugin"/> implementations. </param>
        private static ContainerBuilder RegisterAutofacPluginsModules(this ContainerBuilder builder, Assembly[] assemblies)
        {
            builder.RegisterAssemblyModules(assemblies);
            return builder;
        }

        /// <summary>
        /// Registers legacy plugins. These are plugins that are not requiring registering dependencies (do not implement <see cref="IAutofacPlugin"/>)
        /// </summary>
        /// <param name="assemblies">Assemblies where to look for legacy plugins.</param>
        private static ContainerBuilder RegisterLegacyPlugins(this ContainerBuilder builder, Assembly[] assemblies)
        {
            // Every matching type becomes a singleton IPlugin, so all plugins are resolved
            // together when the caller asks for IEnumerable<IPlugin>.
            builder.RegisterAssemblyTypes(assemblies)
                   .Where(p => p.IsQuavorixPlugin())
                   .As<IPlugin>()
                   .SingleInstance();
            return builder;
        }
    }

    public class PluginSources
    {
        /// <summary>
        /// A new instance on every read, so callers can never share or change one common empty
        /// object.
        /// </summary>
        private static PluginSources Empty => new PluginSources();

        //Assemblies or Paths may be empty lists.
        // It will use this parameters to search assemblies.
        public List<string> Paths { get; set; } = new List<string>();

        public List<string> AssemblyFullNames { get; set; } = new List<string>();

        /// <summary>
        /// Null or empty options give no names and no paths. The default folder is then supplied
        /// later by OrDefaultFrom.
        /// </summary>
        public static PluginSources FromConfiguration(IEnumerable<Core.Configuration.Options.PluginOptions> options)
        {
            if (options == null || !options.Any())
            {
                return Empty;
            }

            return new PluginSources
            {
                AssemblyFullNames = options.SelectMany(i => i.AssemblyList).ToList(),
                Paths = options.SelectMany(i => i.PathList).ToList()
            };
        }

        public PluginSources OrDefaultFrom(string defaultPath)
        {
            // Configured paths replace the default folder, while configured assembly names are
            // kept either way.
            if (Paths.Any()) return this;

            return new PluginSources
            {
                AssemblyFullNames = AssemblyFullNames,
                Paths = new List<string>
                {
                    defaultPath
                }
            };
        }
    }
}
