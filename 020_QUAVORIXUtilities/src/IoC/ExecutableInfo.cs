using System;
using System.IO;
using System.Reflection;

namespace QUAVORIX.Utilities.IoC
{
    /// <summary>
    /// Where the running program stands, and the folders beside it that the container is filled
    /// from: Plugins (plug-ins) and ICore (core modules).
    /// </summary>
    public class ExecutableInfo
    {
        private readonly string directory;

        /// <summary>
        /// The entry assembly's folder (the application base folder when there is none).
        /// </summary>
        public ExecutableInfo()
            : this(Assembly.GetEntryAssembly()?.Location ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "x"))
        {
        }

        public ExecutableInfo(string executablePath)
        {
            directory = Path.GetDirectoryName(Path.GetFullPath(executablePath));
        }

        public string PluginDirectory
        {
            get { return Path.Combine(directory, "Plugins"); }
        }

        public string ICoreDirectory
        {
            get { return Path.Combine(directory, "ICore"); }
        }
    }
}
