/*
 * The WLAN flag stays null until set, while RasDial starts as an empty string.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class ConnectAndSendOptions : CoreOptionsBase
    {
        public Trackable<bool> WLAN { get; set; }

        public Trackable<string> RasDial { get; set; } = "";
    }
}
