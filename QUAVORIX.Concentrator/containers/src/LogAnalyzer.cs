/*
 * Splits a log line of the form "ID timestamp SQL" into its three fields, yielding false instead
 * of throwing when any part is missing or malformed.
 */
using System;
using System.Globalization;

namespace QUAVORIX.Concentrator
{
  public static class LogAnalyzer
  {
    public static bool SplitFields(string logLine, out int ID, out DateTime timestamp, out string sql)
    {
      ID = 0; timestamp = DateTime.MinValue; sql = "";
      try
      {
        int index = logLine.IndexOf(' ');
        ID = Convert.ToInt32(logLine.Substring(0, index));
        logLine = logLine.Substring(index + 1);
        index = logLine.IndexOf(' ');
        timestamp = DateTime.ParseExact(logLine.Substring(0, index), "ddMMyyyyTHHmmss", CultureInfo.InvariantCulture);
        // Only the first two spaces separate fields, so the SQL may contain spaces.
        sql = logLine.Substring(index + 1);
        return true;
      }
      catch
      {
        return false;
      }
    }
  }
}
