/*
 * Walks the current call stack from the innermost frame outward and returns the name of the first
 * assembly that differs from the one that called GetCallingAssembly, so a trace names the code
 * that called into this library. If every frame belongs to that assembly, that assembly's own name
 * is returned.
 */
using Valnotia.Diagnostic.Extensions;
using System.Diagnostics;
using System.Reflection;

namespace Valnotia.Diagnostic.Helpers
{
    public class AssemblyHelper
    {
        public static string GetCallingAssembly()
        {
            var assemblyName = Assembly.GetCallingAssembly().GetName().Name;

            StackFrame[] stackFrames = new StackTrace().GetFrames();
            foreach (var item in stackFrames)
            {
                var method = item.GetMethod();
                if (method != null)
                {
                    var assemblyFrameName = method.ReflectedType.Assembly.GetName().Name;

                    // Names match case-insensitively after trimming, so "App" and "app " count as
                    // the same assembly and that frame is skipped.
                    if (!assemblyFrameName.EqualsTrimNoCase(assemblyName))
                    {
                        assemblyName = assemblyFrameName;
                        break;
                    }
                    
                }

            }

            return assemblyName;
        }
    }
}
