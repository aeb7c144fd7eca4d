/*
 * Auto-update polling settings: Url and ClientID start as empty strings, and the two intervals
 * start at 15 and 120, each converted to Trackable implicitly.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class AutoUpdateOptions : CoreOptionsBase
    {
        public Trackable<string> Url { get; set; } = "";

        public Trackable<int> InitialPollInterval { get; set; } = 15;

        public Trackable<int> PollInterval { get; set; } = 120;

        public Trackable<string> ClientID { get; set; } = "";
    }
}
