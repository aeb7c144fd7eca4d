using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Loads the server's plug-ins: every *Plugin*.dll of the plug-ins folder, each public class
    /// implementing <see cref="IPlugin"/> created once and registered with the data access object.
    /// A plug-in that fails to load is traced and skipped.
    /// </summary>
    public class FrontEndPluginManager
    {
        private readonly DbAccess _dbAccess;
        public readonly List<IPlugin> Plugins = new List<IPlugin>();

        public FrontEndPluginManager(DbAccess dbAccess)
        {
            _dbAccess = dbAccess;
        }

        /// <param name="pluginsPath">Folder of the plug-ins, relative to the working directory or absolute.</param>
        public void LoadPlugins(string pluginsPath)
        {
            string directory = Path.GetFullPath(pluginsPath.Replace('\\', Path.DirectorySeparatorChar));
            if (!Directory.Exists(directory))
            {
                Trace.TrcFull("No plugins folder {0}", directory);
                return;
            }
            foreach (string fileName in Directory.GetFiles(directory, "*Plugin*.dll"))
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(fileName).GetExportedTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                        {
                            IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                            plugin.Register(_dbAccess, this);
                            Plugins.Add(plugin);
                            Trace.Trc("Plugin {0} loaded from {1}", type.FullName, fileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Cannot load plugin " + fileName, false);
                }
            }
        }
    }
}
