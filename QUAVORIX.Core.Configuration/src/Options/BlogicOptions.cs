/*
 * Groups intervals, timeouts and a TCP server address and port as trackable values. None has an
 * initializer, so each property stays null until a caller assigns it.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class BlogicOptions : CoreOptionsBase
    {
        public Trackable<int> ResetLockedItems { get; set; }

        public Trackable<int> ProductionCentersInterval { get; set; }

        public Trackable<int> AutoRefreshInterval { get; set; }

        public Trackable<string> TcpServerAddress { get; set; }

        public Trackable<int> TcpServerPort { get; set; }

        public Trackable<int> InvalidateBlMessagesTimeout { get; set; }

        public Trackable<int> CheckZensaroConnectionInterval { get; set; }
    }
}
