using System.Reflection;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Service paths carry the plug-in's version ("/Service/" becomes "/Service-1.2.3/"), so a
    /// client reaches the service of its own version; an unversioned build keeps the plain path.
    /// </summary>
    public static class VersionHelper
    {
        public static string AddVersion(string servicePath)
        {
            var version = typeof(VersionHelper).Assembly.GetName().Version;
            if (version == null || (version.Major == 0 && version.Minor == 0 && version.Build <= 0))
                return servicePath;
            return servicePath.TrimEnd('/') + "-" + version.ToString(3) + "/";
        }
    }
}
