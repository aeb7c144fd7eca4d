/*
 * Address and Port of a printer server; both lack defaults and stay null until assigned.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class PrinterServerOptions : CoreOptionsBase
    {
        public Trackable<string> Address { get; set; }

        public Trackable<int> Port { get; set; }
    }
}
