/*
 * Tracing settings: a Level string, two print flags and MaxChunkSizeMB. No defaults are declared,
 * so all four start as null.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class TraceOptions : CoreOptionsBase
    {
        public Trackable<string> Level { get; set; }

        public Trackable<bool> PrintPluginsInvokeInFullTraces { get; set; }

        public Trackable<int> MaxChunkSizeMB { get; set; }

        public Trackable<bool> PrintThreadId { get; set; }
    }
}
