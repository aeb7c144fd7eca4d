/*
 * Connection settings for one provider: credentials, base Url, an enabled flag, and a Code that
 * prefixes its trace lines.
 */
using Plugin.Renranix.SharedClasses.Enums;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class RenranixSetupProvider
    {
        public string Code { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Url { get; set; }
        public bool IsEnabled { get; set; }
    }
}
