/*
 * Loads a plugin assembly from a file path and turns every exception into an Invalid entry instead
 * of throwing. A BadImageFormatException, such as a matched file that is not a .NET assembly, is
 * only traced, while other failures are logged as exceptions. IsDefaultPath tells whether a
 * directory is the "ICore" folder beside the entry assembly, so its absence raises no warning.
 */
using System.Reflection;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.SharedClasses.ICore
{
    internal class CoreManager
    {
        public static CoreAssemblyData LoadAssemblyFromAssemblyName(string assemblyFileName)
        {
            try
            {
                return new CoreAssemblyData(Assembly.LoadFrom(assemblyFileName));
            }
            catch (System.BadImageFormatException)
            {
                Trace.TrcFull("ICore=" + assemblyFileName + " Bad Image Format: Ignoring");
                return CoreAssemblyData.Invalid();
            }
            catch (System.Exception ex)
            {
                Trace.LogException(ex, "ICore=" + assemblyFileName, false);
                return CoreAssemblyData.Invalid();
            }
        }

        public static bool IsDefaultPath(string fullPath)
        {
            string defaultPathModule = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/ICore");
            // Plain string equality: a different letter case or a trailing separator makes an
            // otherwise equal path count as non-default.
            return fullPath == defaultPathModule;
        }
    }
}
