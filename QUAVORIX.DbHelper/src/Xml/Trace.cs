/*
 * Writes formatted trace lines to the console and also appends them to LogFileName when that is
 * set.
 */
using System;
using System.IO;

namespace QUAVORIX.DbHelper.Xml
{
    static class Trace
    {
        public static string LogFileName;

        public static void TraceLine(string format, params object[] args)
        {
            Console.WriteLine(format, args);
            if (!string.IsNullOrEmpty(LogFileName))
            {
                // The file is opened and closed on each call, so every line is written out at
                // once.
                using (StreamWriter writer = File.AppendText(LogFileName))
                {
                    writer.WriteLine(string.Format(format, args));
                }
            }
        }
    }
}
