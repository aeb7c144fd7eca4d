/*
 * Static exception-logging hook; its body currently performs no action.
 */
using System;
namespace QUAVORIX.Core.Debug
{
    public static class Trace
    {
        public static void LogException(Exception ex, string stack = "", bool showNotifyOnServer = true)
        {
        }
    }
}
