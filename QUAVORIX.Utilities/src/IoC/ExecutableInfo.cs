using System;
using System.IO;

namespace QUAVORIX.Utilities.IoC
{
    /// <summary>
    /// Where the running program keeps the assemblies it loads: its plug-ins ("Plugins") and its
    /// core extensions ("ICore"), both beside the executable.
    /// </summary>
    public class ExecutableInfo
    {
        public string PluginDirectory { get; }

        public string ICoreDirectory { get; }

        public ExecutableInfo(string executableDirectory)
        {
            PluginDirectory = Path.Combine(executableDirectory, "Plugins");
            ICoreDirectory = Path.Combine(executableDirectory, "ICore");
        }

        /// <summary>
        /// The directories beside the running program.
        /// </summary>
        public ExecutableInfo() : this(AppDomain.CurrentDomain.BaseDirectory)
        {
        }
    }
}
