/*
 * Writes each formatted message to the console and, when LogFileName is set, appends it to that
 * file, reopening it on every call.
 */
using System;
using System.IO;

namespace QUAVORIX.SqlScriptBuilder
{
    public static class Trace
    {
        public static string LogFileName;
        public static void TraceLine(string format, params object[] args)
        {
            Console.WriteLine(format, args);
            if (!String.IsNullOrEmpty(LogFileName))
                using (var tw = File.AppendText(LogFileName))
                {
                    tw.WriteLine(format, args);
                }
        }
    }
}
