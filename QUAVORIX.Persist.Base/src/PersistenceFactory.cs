/*
 * Loads a persistence layer by file name from the entry assembly's directory and creates the first
 * type in it that implements IPersistenceBaseOperations. Every failure is logged and returns null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QUAVORIX.Persist.Base.Extensions;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base
{
    public static class PersistenceFactory
    {
        [Obsolete("Replaced by Autofac")]
        public static IPersistenceBaseOperations Create(String toLoadName)
        {
            try
            {
                // GetEntryAssembly can be null in some hosts, giving a null path and an early null
                // return.
                String appPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
                if (appPath == null) return null;
                String toLoadPath = Path.Combine(appPath, toLoadName);
                var assembly = Assembly.LoadFrom(toLoadPath);
                var dbLayer =
                    assembly
                        .GetTypes().FirstOrDefault(
                            x => x.GetInterfaces().Contains(typeof(IPersistenceBaseOperations)));
                // If no type matches, or it has no public parameterless constructor,
                // CreateInstance throws; the catch logs it and null is returned.
                return Activator.CreateInstance(dbLayer) as IPersistenceBaseOperations;
            }
            catch (Exception ex)
            {
                PersistTrace.LogException(ex);
            }
            return null;
        }
    }
}
