using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]

namespace QUAVORIX.Tests
{
    /// <summary>
    /// A program for the AppStarter tests to launch. Arguments: out=FILE writes all arguments to
    /// FILE, one a line; waitfor=FILE waits (30 s at most) until FILE exists; exit=N exits with N.
    /// </summary>
    public static class AppStarterProbe
    {
        public static int Main(string[] args)
        {
            string Value(string key) => args.Where(a => a.StartsWith(key + "=")).Select(a => a.Substring(key.Length + 1)).LastOrDefault();

            if (Value("out") != null)
                File.WriteAllLines(Value("out"), args);
            for (int i = 0; Value("waitfor") != null && !File.Exists(Value("waitfor")) && i < 300; i++)
                Thread.Sleep(100);
            return int.Parse(Value("exit") ?? "0");
        }
    }
}
