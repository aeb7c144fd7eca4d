/*
 * Prefixes trace messages so they can be told apart as coming from this plugin.
 */
namespace Plugin.ProfitCenters.Shared
{
    public static class PluginExtensions
    {
        public const string PluginTracePrefix = "Plugin ProfitCenters: ";

        public static string AddTracePrefix(this string message)
        {
            return PluginTracePrefix + message;
        }
    }
}
