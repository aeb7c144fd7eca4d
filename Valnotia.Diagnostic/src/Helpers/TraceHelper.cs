/*
 * Names a method on the call stack by skipping a given number of innermost frames, counted from
 * GetAutoMethodName's own frame, and reading the method of the next frame; constructors are
 * reported by their type name.
 */
using System.Diagnostics;

namespace Valnotia.Diagnostic.Helpers
{
    public class TraceHelper
    {
        public static string GetAutoMethodName(int level = 3)
        {
            var methodName = "NO_METHOD_NAME";

            StackTrace callStack = new StackTrace(level);
            if (callStack != null)
            {
                StackFrame[] stackFrames = callStack.GetFrames();
                // If the skip count reaches past the outermost frame, no frames remain and
                // "NO_METHOD_NAME" is returned.
                if (stackFrames != null && stackFrames.Length > 0)
                {
                    methodName = stackFrames[0].GetMethod().Name;
                    // For an instance constructor, such as new Order(), the name ".ctor" is
                    // replaced by "Order"; only ".ctor" is matched, in any case.
                    if (methodName.ToLower() == ".ctor")
                    {
                        methodName = stackFrames[0].GetMethod().ReflectedType.Name;
                    }

                }
            }

            return methodName;
        }
    }
}
