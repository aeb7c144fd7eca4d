using System;
using System.Diagnostics;
using System.IO;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// Runs the script a program version may ship in its folder (script.bat) before the program
    /// is started, and waits for it. A folder without a script is left alone; a failing script is
    /// traced and does not stop the start.
    /// </summary>
    internal static class ScriptHelper
    {
        public const string ScriptFileName = "script.bat";

        public static void ExecuteScript(string folder)
        {
            string script = Path.Combine(folder, ScriptFileName);
            if (!File.Exists(script))
                return;
            try
            {
                Trace.Log("Executing script {0}", script);
                var startInfo = new ProcessStartInfo(script)
                {
                    WorkingDirectory = folder,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    Trace.Log("Script {0} exit with code {1}", script, process.ExitCode);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "error executing script " + script, false);
            }
        }
    }
}
