/*
 * Holds one battery setting, TerminateProgramLevel, which starts at 3 when the object is created.
 */
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration.Options
{
    public class BatteryOptions : CoreOptionsBase
    {
        public Trackable<int> TerminateProgramLevel { get; set; } = 3;
    }
}
