/*
 * Shared shape for device sections: only a Type string, empty by default.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class GenericDeviceOptions : CoreOptionsBase
    {
        public Trackable<string> Type { get; set; } = "";
    }
}
